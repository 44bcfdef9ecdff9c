/*
 * String series whose default value is empty; raw values are stored as their ToString text with
 * null kept as null, and Translate rewrites each stored entry in place with the text
 * PublicResources resolves for it.
 */
using Dordanor.Multilingual;

#pragma warning disable 1591
// ReSharper disable once CheckNamespace
namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeString : VizTypeSingle<string>
    {
        protected override string DefaultValue
        {
            get { return string.Empty; }
        }

        #region Single Values

        public override void AddValue(object val)
        {
            OrigValue.Add(val != null ? val.ToString() : null);
        }
        #endregion

        #region ContentAlterations
        public void Translate()
        {
            for (var i = 0; i < OrigValue.Count; i++)
                OrigValue[i] = PublicResources.ResolveText(OrigValue[i]);
        }
        #endregion
    }
}
