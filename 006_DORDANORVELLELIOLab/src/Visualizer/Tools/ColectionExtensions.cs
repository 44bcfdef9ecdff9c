/*
 * Extension helpers that replace a list's contents from a sequence, optionally converting each
 * item, and that assign unit categories to the VizTypeSingle items of a list.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Visualizer.Tools
{
    public static class ColectionExtensions
    {
        public static void SetFrom<T>(this IList<T> list, IEnumerable<T> source) 
        {
            // Clearing first means the list ends up holding only the source items, and an empty
            // source leaves it empty.
            list.Clear();

            foreach(var v in source)
                list.Add(v);
        }//end copy from.

        public static void SetFrom<SourceType, TargetType>(
            this IList<TargetType> list, 
            IEnumerable<SourceType> source , 
            Converter<SourceType, TargetType> converter)
        {
            list.Clear();

            foreach(var v in source)
                list.Add(converter(v));
        }//end copy from.


        public static  void AssignUnitCategory(this IList<VizTypeBase> list) 
        { 
            foreach(var v in list.OfType<VizTypeSingle>())
                v.AssignUnitCategory();
        }//end func.
    }//end extentions clas.
}//end NS.
