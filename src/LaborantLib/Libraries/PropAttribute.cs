/*
 * Empty marker attribute: it carries no data, so only its presence matters.
 */
using System;

namespace LaborantLib
{
      ///<summary>Класс, являющийся атрибутом</summary>
      public class PropAttribute : Attribute
      {
            public PropAttribute()
            {
            }
            
      }
}
