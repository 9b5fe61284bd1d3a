/*
 * Shortens and generates flowsheet names from static state shared by every caller, so each result
 * depends on all earlier calls since the last Reset. ConvertName maps stream or equipment names
 * longer than eight characters to unique eight-character names and caches each pair. NotesName
 * registers names that must stay as they are, and CreateName and CreateEnergyStreamName build
 * fresh names from running counters. Streams and equipment keep separate dictionaries and
 * counters, so one short name can be issued once to each kind.
 */
using System.Collections.Generic;

namespace Common
{
    public static class NameHelper
    {
        /// <summary>
        /// Set to true in the static constructor and private to this class; when false, ConvertName
        /// returns every name unchanged.
        /// </summary>
        private static bool ChangeName2HYSYS { get; set; }
        /// <summary>
        /// Suffix counters for ConvertName; each skips past any candidate already issued for its
        /// kind.
        /// </summary>
        private static int nStreamIndex;
        private static int nEquipmentIndex;
        private static int nNewStreamIndex;
        private static int nNewEquipmentIndex;
        private static int nNewEnrgyStreamIndex;
        /// <summary>
        /// Keys are original names passed to ConvertName or NotesName; values are the names issued
        /// for them, equal to the key for NotesName entries.
        /// </summary>
        private static Dictionary<string, string> dictStream;
        private static Dictionary<string, string> dictEquipment;
        private static Dictionary<string, string> dictEnergyStream;
        static NameHelper()
        {
            nStreamIndex = 0;
            nEquipmentIndex = 0;
            nNewStreamIndex = 0;
            nNewEquipmentIndex = 0;
            nNewEnrgyStreamIndex = 0;
            dictStream = new Dictionary<string, string>();
            dictEquipment = new Dictionary<string, string>();
            dictEnergyStream = new Dictionary<string, string>();
            ChangeName2HYSYS = true;
        }
       
        /// <summary>
        /// Leaves ChangeName2HYSYS as it is; only counters and remembered names are cleared, so
        /// earlier names stop blocking new ones.
        /// </summary>
        public static void Reset()
        {
            nEquipmentIndex = 0;
            nStreamIndex = 0;
            nNewEquipmentIndex = 0;
            nNewStreamIndex = 0;
            nNewEnrgyStreamIndex = 0;
            dictStream.Clear();
            dictEquipment.Clear();
            dictEnergyStream.Clear();
        }

        /// <summary>
        /// Names longer than 8 characters are cut to exactly 8: the leading characters plus the
        /// current index. For "FEEDSTREAM1" with index 12 the result is "FEEDST12". Names of 8 or
        /// fewer characters pass through unchanged.
        /// </summary>
        public static string ConvertName(string strName, bool bIsStream)
        {
            if (ChangeName2HYSYS)
            {
                if (strName.Length > 8)
                {
                    if (bIsStream)
                    {
                        // A name seen before gets the same short name back, so repeated
                        // conversions of one name stay consistent.
                        if (dictStream.ContainsKey(strName))
                        {
                            return dictStream[strName];
                        }
                    }
                    else
                    {
                        if (dictEquipment.ContainsKey(strName))
                        {
                            return dictEquipment[strName];
                        }
                    }

                    string newName = "";
                    while (true)
                    {
                        // The prefix shrinks as the index gains digits so the result stays exactly
                        // eight characters: index 5 keeps seven leading characters, index 100
                        // keeps five.
                        int nTemp = bIsStream ? nStreamIndex.ToString().Length : nEquipmentIndex.ToString().Length;
                        newName = strName.Substring(0, 8 - nTemp) + (bIsStream ? nStreamIndex.ToString() : nEquipmentIndex.ToString());
                        // A candidate already given out, or registered through NotesName, is skipped
                        // by advancing the index.
                        if (bIsStream ? dictStream.ContainsValue(newName) : dictEquipment.ContainsValue(newName))
                        {
                            if (bIsStream)
                            {
                                nStreamIndex++;
                            }
                            else
                            {
                                nEquipmentIndex++;
                            }
                            continue;
                        }
                        break;
                    }

                    if (bIsStream)
                    {
                        dictStream.Add(strName, newName);//记录当前用到的新Stream名和旧名称
                        nStreamIndex++;
                    }
                    else
                    {
                        dictEquipment.Add(strName, newName);
                        nEquipmentIndex++;
                    }
                    return newName;
                }
                else
                {
                    // Short names are neither cached nor checked against issued names.
                    return strName;
                }
            }
            return strName;
        }
        public static string CreateName(bool bIsStream)
        {
            return CreateName(bIsStream, string.Empty);
        }
        /// <summary>
        /// A non-empty uid sits between prefix and counter: uid "A" with counter 3 gives "SA_3" for
        /// a stream and "EA_3" for equipment.
        /// </summary>
        public static string CreateName(bool bIsStream, string uid)
        {
            if (!string.IsNullOrEmpty(uid))
                uid += "_";
            if (bIsStream)
            {

                string newStreamName;
                // The counter advances on every try, including the one returned. Candidates are
                // checked only against dictionary keys, and generated names are never recorded, so
                // uniqueness among them rests on the counter alone.
                do
                {
                    newStreamName = "S" + uid + nNewStreamIndex;
                    nNewStreamIndex++;
                }
                while (dictStream.ContainsKey(newStreamName));
                return newStreamName;
            }
            else
            {
                string newEquName;
                do
                {
                    newEquName = "E" + uid + nNewEquipmentIndex;
                    nNewEquipmentIndex++;
                }
                while (dictEquipment.ContainsKey(newEquName));
                return newEquName;
            }
        }
        /// <summary>
        /// Yields "Q-0", "Q-1" and so on, with no dictionary check.
        /// </summary>
        public static string CreateEnergyStreamName()
        {
            string enEnegryStreamName = "Q-" + nNewEnrgyStreamIndex;
            nNewEnrgyStreamIndex++;
            return enEnegryStreamName;
        }

        /// <summary>
        /// Maps a name to itself, and a name already present keeps its mapping. ConvertName then
        /// returns it unchanged and never issues it as a short name, and CreateName skips it.
        /// </summary>
        public static void NotesName(string strName, bool bIsStream)
        {
            if (bIsStream)
            {
                if (!dictStream.ContainsKey(strName))
                {
                    dictStream.Add(strName, strName);
                }
            }
            else
            {
                if (!dictEquipment.ContainsKey(strName))
                {
                    dictEquipment.Add(strName, strName);
                }
            }
        }
    }
}
