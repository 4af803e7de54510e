using System;

namespace LaborantLib
{
    ///<summary>Передаёт ошибки поставщику, которого задаёт программа (строка состояния клиента или редактора)</summary>
    public static class ErrorService
    {
        public static IErrorProvider Provider;

        public static void PrintError(Exception e)
        {
            if (Provider != null)
                Provider.PrintError(e);
        }

        public static void ResetBar()
        {
            if (Provider != null)
                Provider.ResetBar();
        }
    }
}
