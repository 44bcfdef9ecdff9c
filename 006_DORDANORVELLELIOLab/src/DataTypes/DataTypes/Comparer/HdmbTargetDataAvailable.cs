/*
 * Prism event whose payload maps string keys to VizTypeSingle values.
 */
using System;
using System.Collections.Generic;
using Prism.Events;

namespace DORDANOR.VELLELIO.Lab.DataTypes.DataTypes.Comparer
{
  public  class HdmbTargetDataAvailable : PubSubEvent<IDictionary<String, VizTypeSingle>>
    {
    }
}
