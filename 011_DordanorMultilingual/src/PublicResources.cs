/*
 * Maps dictionary ids to localized display names read from an XML file beside the executable, and
 * orders ids by where they appear in that file. The static constructor loads the default file
 * once. LoadDictionary rebuilds the shared name, order, unit-group and culture data, then derives
 * the component-prefix map that TryTranslateAirNetCompID walks. ResolveID tries an exact id first,
 * then a known prefix followed by a trailing number or bracketed index, and caches any id it
 * cannot resolve as itself. All state is static, so reloading changes what every caller sees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Dordanor.Multilingual
{

    public class PublicResources : INotifyPropertyChanged
    {
        #region properties

        /// <summary>
        /// Id to display text, filled from the file's default or selected-culture text; ResolveID
        /// also caches unresolved ids here as themselves.
        /// </summary>
        private static Dictionary<string, string> _dictIdName = new Dictionary<string, string>();
        private static Dictionary<string, UnitCategoryAttributes> _dictIdGroup = new Dictionary<string, UnitCategoryAttributes>();
        /// <summary>
        /// Ids in file order; an id's position here is its sort rank in ResolveAndCompareIDs, and a
        /// duplicate id keeps its first position.
        /// </summary>
        private static List<string> _ids = new List<string>();
        private static XDocument _document;
        /// <summary>
        /// Matches a run of digits; ResolveIdForPrefix splits on the first run to strip a trailing
        /// number.
        /// </summary>
        private static Regex _regEx = new Regex(@"\d+");
        /// <summary>
        /// Holds "en" plus each culture named by a translation's local attribute, rebuilt on every
        /// load.
        /// </summary>
        public static List<CultureInfo> SupportedCultures;
        private static string _workingDirectory = string.Empty;
        private static XDocument _unresolvedDoc = new XDocument();
        private static XElement _unresolvedEl = new XElement("unresolved");
        public const string StaticNodeName = "Static node";
        public const string DynamicNodeName = "Dynamic node";
        private static Resource _strings = new Resource();

        #region ids
        private const string _underscore = "_";
        private const string _squareBracketLeft = "[";
        private const string _squareBracketRight = "]";
        #endregion

        #region id id
        // currently used, as sometimes the file name and its containing components must be translated altogether
        // For example, both following are valid for a file named "fileName.ecsproj"
        // A) HDMB_XXX.ProjFolder.Ecsproject
        // B) HDMB_XXX.Component_ScmGateway_100000.Pages_SoftwareModuleDescription.Ecsproj
        // => to implement both appropriately, this step creates proper HDMB translation for each component
        private const string PrefixIdIdDictEntry = "C_";
        /// <summary>
        /// Maps to an empty component name in the prefix map, so indices after it attach with no
        /// name in front.
        /// </summary>
        private const string FictivCompNameIDX = "IDX";
        /// <summary>
        /// Maps to itself unless the file supplies a C_BL entry.
        /// </summary>
        private const string BlockCompName = "BL";
        /// <summary>
        /// Exact tokens swapped for localized text by TranslateUmluftAbluft; the bracketed and bare
        /// forms map to different resource strings.
        /// </summary>
        private const string Br_AbluftName_Br = "[ABLUFT]";
        private const string Br_UmluftName_Br = "[UMLUFT]";
        private const string AbluftName = "ABLUFT";
        private const string UmluftName = "UMLUFT";
        /// <summary>
        /// Component prefix (the id without its leading C_) to display name; built by
        /// InitialiseIdIdDict at the end of every load.
        /// </summary>
        private static Dictionary<string, string> _dictIdId = null;
        #endregion

        #endregion

        #region constructor
        static PublicResources()
        {
            // Attaches the root element so the unresolved document has a single root.
            _unresolvedDoc.Add(_unresolvedEl);
            string appPath = Application.ExecutablePath;
            if (!string.IsNullOrEmpty(appPath))
            {
                FileInfo appFile = new FileInfo(appPath);
                // The trailing backslash lets file names be appended directly; if the path is
                // empty the directory stays empty and the file name is resolved against the
                // current directory.
                _workingDirectory = appFile.DirectoryName + @"\";
            }
            // Runs once before first use of any member, so resolution works without an explicit
            // load call.
            LoadDefaultDictionary();
        }

        #endregion

        #region load

        public static void LoadDefaultDictionary()
        {
            LoadDictionary(_workingDirectory + "HDMB_Names_Dict.xml");
        }

        public static void LoadDictionary(string fileName)
        {
            // Starts with "en" so English is always offered even when no translation names it.
            Dictionary<string, CultureInfo> cultures = new Dictionary<string, CultureInfo>();
            cultures["en"] = new CultureInfo("en");
            // Clearing first makes a reload replace, not merge with, the previous file's entries.
            _ids.Clear();
            _dictIdName.Clear();
            _dictIdGroup.Clear();
            // A missing file leaves the names, ids and groups empty so every id resolves to itself.
            if (new FileInfo(fileName).Exists)
            {
                _document = XDocument.Load(fileName);

                var entries = _document.Root.XPathSelectElements("entry");
                string selectedCulture = string.Empty;
                // With no selected culture, the translation lookup below is skipped and each entry
                // keeps its default text.
                if (Resource.Culture != null) selectedCulture = Resource.Culture.Name;
                // The culture name is spliced into the attribute predicate, e.g. translation
                // [@local='de'].
                string selectedNameXPath = "translation [@local='" + selectedCulture + "']";
                foreach (var entry in entries)
                {
                    // Each entry needs both id and default attributes; reading Value from a
                    // missing one throws.
                    var id = entry.Attribute("id").Value;
                    string text = entry.Attribute("default").Value;

                    if (!string.IsNullOrEmpty(selectedCulture))
                    {
                        var selectedName = entry.XPathSelectElement(selectedNameXPath);
                        if (selectedName != null)
                        {
                            text = selectedName.Value;
                        }
                    }

                    // A later entry with the same id overwrites the text while _ids keeps both
                    // positions.
                    _dictIdName[id] = text;
                    _ids.Add(id);

                    //Main Component Group Categorie ID is used for e.g. HvacComboBoxItem in PO Properties
                    if (entry.Attribute("UnitGroup") != null)
                    {
                        string groupName = entry.Attribute("UnitGroup").Value;

                        string info1 = entry.Attribute("UnitInfo1") != null ? entry.Attribute("UnitInfo1").Value : string.Empty;
                        string info2 = entry.Attribute("UnitInfo2") != null ? entry.Attribute("UnitInfo2").Value : string.Empty;

                        var attributes = new UnitCategoryAttributes(groupName, info1, info2);

                        _dictIdGroup[id] = attributes;
                    }

                    var translations = entry.XPathSelectElements("translation");
                    foreach (var item in translations)
                    {
                        if (item.Attribute("local") != null)
                        {
                            string culture = item.Attribute("local").Value;
                            if (!cultures.ContainsKey(culture))
                            {
                                // CultureInfo throws for a name it does not recognise, which
                                // aborts the load.
                                cultures[culture] = new CultureInfo(culture);
                            }
                        }
                    }
                }
            }

            SupportedCultures = cultures.Values.ToList();

            // Must run after _dictIdName is complete, since the prefix map is derived from its C_
            // keys.
            InitialiseIdIdDict();
        }

        #endregion

        #region get

        public static string ResolveID(string id)
        {
            // Null is shown as the literal text NULL and is not cached.
            if (id == null) return "NULL";

            if (_dictIdName.ContainsKey(id)) return _dictIdName[id];

            // Example: "Fan12" with "Fan" known gives prefix "Fan" and suffix "12", so the result
            // is Fan's name plus " 12"; "Port[2]" gives Port's name plus " [2]". If the suffix
            // fits neither form the name is followed by a lone space.
            string resolvedPrefix = ResolveIdForPrefix(id);
            if (!string.IsNullOrEmpty(resolvedPrefix))
            {
                string numberComp = ResolveIdForSuffixNumber(id, resolvedPrefix);
                return _dictIdName[resolvedPrefix] + " " + numberComp;
            }

            // Checked after the prefix lookup, so a dictionary entry for these node names takes
            // precedence.
            if (id == StaticNodeName) return Resource.StaticNodeName;
            if (id == DynamicNodeName) return Resource.DynamicNodeName;

            SaveUnresolved(id);
            // Caching the id as itself makes later calls take the direct lookup, and also lets
            // ResolveIdForPrefix treat it as a known prefix; _ids is not updated, so its sort
            // index stays -1.
            _dictIdName[id] = id;
            return id; // no translation, use the ID
        }

        private static void SaveUnresolved(string id)
        {
        }

        public static string ResolveIdForSuffixNumber(string id, string prefix)
        {
            // Every occurrence of prefix is removed, not just the leading one; a leading-zero
            // number such as "007" comes back as "7".
            string rest = id.Replace(prefix, string.Empty);
            int intValue = 0;
            if (Int32.TryParse(rest, out intValue))
            {
                return intValue.ToString();
            }

            // A bracketed index such as "[2]" is returned unchanged, brackets included.
            if ((rest.StartsWith(_squareBracketLeft) && rest.EndsWith(_squareBracketRight)) //today index (e.g. C_IT.Port_IT, C_IT.Port_DC)
                )
            {
                return rest;
            }
            return string.Empty;
        }

        /// <summary>
        /// Normally used for test purposes (e.g. Constrains)
        /// </summary>
        /// <returns></returns>
        public static string ResolveText(string text)
        {
            // Plain lookup with no prefix fallback and no caching; unknown text comes back as is.
            if (!_dictIdName.ContainsKey(text))
            {
                return text;
            }
            return _dictIdName[text];
        }

        public static string ResolveIdForPrefix(string id)
        {
            if (_dictIdName.ContainsKey(id))
            {
                return id;
            }
            // With a count of 2 the split happens only at the first digit run; "Fan12" yields
            // "Fan" and "", and an empty second part means the number ended the id.
            string[] splittedIds = _regEx.Split(id, 2);
            if ((splittedIds != null) &&
                (splittedIds.Length == 2) &&
                string.IsNullOrEmpty(splittedIds[1]) && //number has been cut
                _dictIdName.ContainsKey(splittedIds[0]))
            {
                return splittedIds[0];
            }

            // Only a single '[' is accepted; "A[1][2]" splits into three parts and is rejected.
            string[] splittedIdsIndex = id.Split(_squareBracketLeft[0]);
            if ((splittedIdsIndex.Length == 2) &&
                _dictIdName.ContainsKey(splittedIdsIndex[0]))
            {
                return splittedIdsIndex[0];
            }

            return String.Empty;
        }

        #endregion

        #region compare

        public static int GetIdIndex(string id)
        {
            // Negative sentinels put static then dynamic nodes ahead of every dictionary id; an
            // unknown id returns -1.
            if (id == StaticNodeName) return -3;
            if (id == DynamicNodeName) return -2;
            return _ids.IndexOf(id);
        }

        public static int ResolveAndCompareIDs(string id1, string id2)
        {
            if (id1 == id2)
            {
                return 0;
            }

            // Ids made only of numbers in brackets, commas and spaces, such as "[1,2]", are
            // ordered numerically and never looked up.
            if (IsPartID(id1) && IsPartID(id2))
            {
                return ComparePartNames(id1, id2);
            }

            int index1 = GetIdIndex(id1);
            int index2 = GetIdIndex(id2);

            var prefix1 = ResolveIdForPrefix(id1);
            var prefix2 = ResolveIdForPrefix(id2);
            // A numbered id such as "Fan3" is not in _ids itself, so it takes the rank of its
            // prefix "Fan".
            if (index1 < 0 && !String.IsNullOrEmpty(prefix1))
            {
                index1 = GetIdIndex(prefix1);
            }
            if (index2 < 0 && !String.IsNullOrEmpty(prefix2))
            {
                index2 = GetIdIndex(prefix2);
            }

            if ((index1 >= 0) && (index2 >= 0) && (index1 == index2)) //Identical ID but different number
            {
                int number1 = 0;
                int number2 = 0;
                int.TryParse(ResolveIdForSuffixNumber(id1, prefix1), out number1);
                int.TryParse(ResolveIdForSuffixNumber(id2, prefix2), out number2);
                // Both indexes are equal, so this is number1 - number2: "Fan3" against "Fan12"
                // gives -9, numeric rather than text order. A bracketed suffix fails to parse and
                // counts as 0.
                return index1 + number1 - index2 - number2;

            }

            // Unknown ids sort after all known ones; two unknown ids compare as equal.
            if (index1 == -1)
            {
                index1 = int.MaxValue;
            }
            if (index2 == -1)
            {
                index2 = int.MaxValue;
            }
            // Compared rather than subtracted, so int.MaxValue against a negative index keeps its
            // sign.
            return index1.CompareTo(index2);
        }

        private static int ComparePartNames(string id1, string id2)
        {
            // Splitting on brackets, commas and spaces leaves only the number tokens.
            string[] splitted1 = id1.Split(new string[] { "[", ",", " ", "]" }, StringSplitOptions.RemoveEmptyEntries);
            string[] splitted2 = id2.Split(new string[] { "[", ",", " ", "]" }, StringSplitOptions.RemoveEmptyEntries);

            if (splitted1.Length != splitted2.Length)
            {
                // An id with fewer parts sorts first, whatever the values.
                return splitted1.Length - splitted2.Length;
            }

            for (int i = 0; i < splitted1.Length; i++)
            {
                // Parse cannot fail here because IsPartID has already checked every token of both
                // ids.
                int number1 = int.Parse(splitted1[i]);
                int number2 = int.Parse(splitted2[i]);
                if (number1 == number2)
                {
                    continue;
                }
                // First differing part decides: "[1,2]" against "[1,10]" returns -8.
                return number1 - number2;
            }
            return 0;
        }

        private static bool IsPartID(string id)
        {
            string[] splitted = id.Split(new string[] { "[", ",", " ", "]" }, StringSplitOptions.RemoveEmptyEntries);
            if (splitted.Length == 0)
            {
                // An empty id or one of separators only is not a part id.
                return false;
            }

            for (int i = 0; i < splitted.Length; i++)
            {
                int number;
                if (!int.TryParse(splitted[i], out number))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public Resource LocalizedStrings
        {
            get { return _strings; }
            // The assigned value is not stored; the setter only raises PropertyChanged, so
            // bindings re-read the same shared Resource instance.
            set { OnPropertyChanged("LocalizedStrings"); }
        }

        #endregion

        #region INotifyPropertyChanged Members

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region unit group names and info

        public static UnitCategoryAttributes ResolveUnitGroup(string id)
        {
            // Returns null both for a null id and for an id without a UnitGroup attribute.
            if (id == null) return null;

            if (_dictIdGroup.ContainsKey(id)) return _dictIdGroup[id];


            return null;
        }

        /// <summary>
        /// Exposes the live dictionary values, so a reload is reflected without re-reading this
        /// property.
        /// </summary>
        public static IEnumerable<UnitCategoryAttributes> GroupNames => _dictIdGroup.Values;

        #endregion


        #region pobaos id txt replacing
        public static string TryTranslateAirNetCompID(string origID)
        {
            return TryTranslateAirNetCompIdRecursive(origID);
        }

        private static string TryTranslateAirNetCompIdRecursive(string origID)
        {
            // Takes the first key the id starts with in dictionary enumeration order, not the
            // longest; with no match the default pair has a null key and the id is returned
            // unchanged.
            var fittedEntry = _dictIdId.FirstOrDefault(p => origID.StartsWith(p.Key));
            if (!String.IsNullOrEmpty(fittedEntry.Key))
            {
                // The text after the key is translated further.
                return TryTranslateAirNetCompIndexes(fittedEntry.Value, origID.Substring(fittedEntry.Key.Length));
            }

            return origID;
        }

        private static string TryTranslateAirNetCompIndexes(string componentName, string remainingText)
        {
            // Example with BO mapped to Boiler: "BO_3_1" leaves "_3_1", splits into 3 and 1, and
            // becomes "Boiler[3,1]".
            string[] splitted = remainingText.Split(new[] { _underscore }, StringSplitOptions.RemoveEmptyEntries);
            if (splitted.Length == 0)
            {
                return componentName; //nothing more to do
            }

            string translated = string.Empty;
            int number = 0;
            // Text glued to the key before the first underscore becomes a leading qualifier:
            // "BO2_X" starts "2.Boiler".
            if (splitted.Length > 0 && !remainingText.StartsWith(_underscore))
            {
                translated += splitted[0] + "." + componentName;
            }
            else
            {
                translated += componentName;
            }

            // When the first part was used as the qualifier, the index loop starts after it.
            int start = remainingText.StartsWith(_underscore) ? 0 : 1;
            for (int i = start; i < splitted.Length; i++)
            {
                int result = -1;
                // A part is an index if it is an integer, or, when the first part is an integer,
                // if it has no brackets and starts no known key; so "BO2_X" gives "2.Boiler[X]".
                if (int.TryParse(splitted[i], out result) || (
                    Int32.TryParse(splitted[0], out result) &&
                    (!splitted[i].Contains(_squareBracketLeft) && !splitted[i].Contains(_squareBracketRight)) &&
                    !_dictIdId.Keys.Any(key => splitted[i].StartsWith(key))))
                {
                    translated += (number == 0 ? _squareBracketLeft : ",") + TranslateUmluftAbluft(splitted[i]);
                    number++;
                    continue;
                }

                // The first non-index part starts a nested component: the remaining parts are
                // rejoined and translated recursively. "BO_IDX_2" rejoins "IDX_2", which maps to
                // an empty name plus "[2]", giving "Boiler[2]".
                if (i == start)
                {
                    string rest = string.Empty;
                    for (int j = start; j < splitted.Length; j++)
                    {
                        rest += TranslateUmluftAbluft(splitted[j]);
                        if (j + 1 < splitted.Length)
                        {
                            rest += _underscore;
                        }
                    }
                    // No space before an IDX remainder or a bracket, so those indices attach
                    // directly to the name.
                    if (!rest.StartsWith(FictivCompNameIDX) && !rest.StartsWith(_squareBracketLeft))
                    {
                        translated += " ";
                    }
                    translated += TryTranslateAirNetCompIdRecursive(rest);
                    return translated;
                }

                // A later non-index part is appended as is, with no separator and no Umluft/Abluft
                // translation.
                translated += splitted[i];
            }

            if (number > 0)
            {
                // Closes the bracket opened by the first index.
                translated += _squareBracketRight;
            }
            return translated;
        }

        private static string TranslateUmluftAbluft(string origText)
        {
            switch (origText)
            {
                // Only exact whole-token matches are replaced; any other text passes through.
                case Br_AbluftName_Br: return Resource._ABLUFT_;
                case Br_UmluftName_Br: return Resource._UMLUFT_;
                case AbluftName: return Resource.ABLUFT;
                case UmluftName: return Resource.UMLUFT;
                default: return origText;
            }
        }

        // Initialises dictionary of all entries starting with C_XXX (ENUM ID).
        // All the Resource strings beginning later with ENUM ID (e.g. C_BO.Edge_BO) will be accepted as well
        private static void InitialiseIdIdDict()
        {
            _dictIdId = new Dictionary<string, string>();
            foreach (var item in _dictIdName.Where(p => p.Key.StartsWith(PrefixIdIdDictEntry)))
            {
                // The key is the text before any later C_ in the id, so "C_BO" gives "BO"; two
                // entries reducing to the same key make Add throw and abort the load.
                _dictIdId.Add(item.Key.Split(new[] { PrefixIdIdDictEntry }, StringSplitOptions.RemoveEmptyEntries)[0], item.Value);
            }

            if (!_dictIdId.ContainsKey(FictivCompNameIDX))
            {
                // Added only when the file has no C_IDX entry, so a file entry for either name
                // wins.
                _dictIdId[FictivCompNameIDX] = String.Empty;
            }
            if (!_dictIdId.ContainsKey(BlockCompName))
            {
                _dictIdId[BlockCompName] = BlockCompName;
            }
        }
        #endregion

        #region culture info

        public static CultureInfo GetCurrentOsCulture()
        {
            // This is the fastest way to retrieve the culture information 
            // in WPF, Mono doesn't seem to cache this information 
            Thread.CurrentThread.CurrentCulture.ClearCachedData();
            // A newly started thread does not take a culture set on the calling thread, so its
            // CurrentCulture reports the process default; Join blocks until the result is written.
            Thread t = new Thread((s) => { ((State)s).Result = Thread.CurrentThread.CurrentCulture; });
            var state = new State();
            t.Start(state);
            t.Join();
            return state.Result;
        }

        /// <summary>
        /// Carries the result back from the worker thread, since a thread start delegate cannot
        /// return a value.
        /// </summary>
        private class State
        {
            public CultureInfo Result { get; set; }
        }

        #endregion
    }
}
