/*
 * Contract for error-output targets; SetOut hands over the display object that the other members
 * write to.
 */
using System;

namespace LaborantLib
{
    public interface IErrorProvider
    {
        void PrintError(Exception e);

        void ResetBar();

        void ShowErrorWindow();

        void SetOut(Object outObject);

        void Print(String s);
    }
}
