/*
 * Splits text lines of keyword, name=value and table form into their pieces, and keeps a set of
 * counters that announce their changes. The Cut methods split on comma, slash, space or equals,
 * and comma splitting keeps commas that sit inside parentheses together; most other parsers build
 * on it. The value readers take the name left of '=', the number or text right of it, and the text
 * between the first '(' and the first ')', and store them in DoubleValue, TypeUnitValue,
 * QualifierValue, TwoUnitsDoubleValue or RangeValue objects. Each ref form does the work, and each
 * one-argument form wraps it around a new object. The table readers chain RemoveHead, CutBySlash
 * and CutByComma into maps keyed by number, and GetPropertySplit cuts a line into one PropertyPair
 * per known property name, with private helpers for names that are nested in longer ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.ComponentModel;

namespace Common
{

    /// <summary>
    /// Every member is static and works only on its arguments, except IsAspenPlusInstalled, which
    /// reads the registry and may log.
    /// </summary>
    public static class ParseUtilty
    {
        #region CutUtilty

        /// <summary>
        /// 切出逗号分割的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] CutByComma(string str)
        {
            // Null or empty input gives null, not an empty array, and callers below test for that
            // null.
            if (String.IsNullOrEmpty(str))
                return null;
            List<string> valueArray = new List<string>();

            char ch;

            // True while outside parentheses, and only then does a comma end a piece, so
            // "A(1,2),B" gives ["A(1,2)", "B"].
            bool flag = true;

            //对于例如中间人为添加空格的情况添加检测
            string strTemp = "";
            for (int indexOfChar = 0; indexOfChar < str.Length; indexOfChar++)
            {
                ch = str[indexOfChar];
                if (ch == ',')
                {
                    if (flag)
                    {
                        // Only a piece with no characters at all is dropped. A piece of only
                        // spaces passes this check and is added as "" after Trim, so "a,,b" gives
                        // two items but "a, ,b" gives three.
                        if (!String.IsNullOrEmpty(strTemp))
                        {
                            valueArray.Add(strTemp.Trim());
                        }

                        strTemp = "";
                    }
                    else
                    {
                        strTemp += ch;
                    }
                }
                else if (ch == '(')
                {
                    flag = false;
                    strTemp += ch;
                }
                else if (ch == ')')
                {
                    // There is no depth count, so any ')' turns splitting back on, and in
                    // "(a(b)c,d)" the comma after c does split.
                    flag = true;
                    strTemp += ch;
                }
                else
                {
                    strTemp += ch;
                }
            }
            // The text after the last splitting comma becomes the final piece, and a trailing
            // comma adds nothing.
            if (!String.IsNullOrEmpty(strTemp))
            {
                valueArray.Add(strTemp.Trim());
            }

            return valueArray.ToArray();
        }

        /// <summary>
        /// 切出斜杠分割的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] CutBySlash(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            // Empty pieces are kept, so "a//b/" gives ["a", "", "b", ""]. Pieces are trimmed but
            // never dropped.
            string[] strArray = str.Split('/');
            for (int i = 0; i < strArray.Length; i++)
            {
                strArray[i] = strArray[i].Trim();
            }
            return strArray;
        }

        /// <summary>
        /// 切出以空格分割的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] CutBySpace(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            // Only the space character splits, not tab. Empty pieces from runs of spaces are
            // dropped, so " a  b " gives ["a", "b"], but a piece made of a lone tab is kept as ""
            // after Trim.
            string[] strArray = str.Split(' ');
            List<string> arrayList = new List<string>();
            for (int i = 0; i < strArray.Length; i++)
            {
                if (!String.IsNullOrEmpty(strArray[i]))
                {
                    arrayList.Add(strArray[i].Trim());
                }
            }
            return arrayList.ToArray();
        }

        /// <summary>
        /// 切出以等号分割的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] CutByEqual(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            // Every '=' splits, so "a=b=c" gives three pieces, and the value readers below use
            // only the first two.
            string[] strArray = str.Split('=');
            for (int i = 0; i < strArray.Length; i++)
            {
                strArray[i] = strArray[i].Trim();
            }
            return strArray;
        }

        /// <summary>
        /// 切出以空格或者逗号分割的字符串（目前仅仅用于切出PipeCode中的每段ConCode）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] CutBySpaceOrComma(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            List<string> listResult = new List<string>();
            // Commas are handled first so that text inside parentheses stays grouped, and each
            // comma piece is then split on spaces.
            string[] strArray = CutByComma(str);
            for (int i = 0; i < strArray.Length; i++)
            {
                strArray[i] = strArray[i].Trim();
                // A whitespace-only comma piece keeps its slot as "", so "A B, ,C" gives ["A",
                // "B", "", "C"] and later pieces keep their positions.
                if (strArray[i] == string.Empty)
                {
                    listResult.Add(string.Empty);
                    continue;
                }

                string[] strArraySpace = CutBySpace(strArray[i]);
                for (int j = 0; j < strArraySpace.Length; j++)
                {
                    listResult.Add(strArraySpace[j]);
                }
            }
            return listResult.ToArray();
        }

        #endregion CutUtilty

        #region RemoveHeadUtilty

        /// <summary>
        /// 去掉字符串头部开始到第一个分割符为止的字符，如"TS=String1,String2"中的TS=
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoveHead(string str, char cutter)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            int indexHead;
            // For a space cutter, tab is tried only when the string has no space at all, so
            // "KEY\tA B" splits at the space and returns "B".
            if (cutter == ' ')
            {
                // 支持以空格或Tab来分割
                indexHead = str.IndexOf(' ');
                if (indexHead == -1)
                {
                    // 尝试使用Tab来分割
                    indexHead = str.IndexOf('\t');
                }

                if (indexHead == -1)
                {
                    // With no separator the whole string comes back untrimmed, unlike the trimmed
                    // tail returned below.
                    return str;
                }
            }
            else
            {
                indexHead = str.IndexOf(cutter);
                if (indexHead == -1)
                {
                    return str;
                }
            }
            // Everything after the first separator is returned trimmed, so "TS=String1,String2"
            // with '=' gives "String1,String2".
            return str.Substring(indexHead + 1, str.Length - indexHead - 1).Trim();
        }

        /// <summary>
        /// 去掉字符串头部开始到第一个分割符为止的字符，如"TS=String1,String2"中的TS=
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoveHead(ref string str, char cutter)
        {
            // Null or empty input returns null and leaves str unchanged. Every other call strictly
            // shortens str, so a loop that calls this until it gets null comes to an end.
            if (String.IsNullOrEmpty(str))
                return null;
            int indexHead;
            if (cutter == ' ')
            {
                // 支持以空格或Tab来分割
                indexHead = str.IndexOf(' ');
                if (indexHead == -1)
                {
                    // 尝试使用Tab来分割
                    indexHead = str.IndexOf('\t');
                }

                // With no separator left, the whole string is the head and str is emptied, as for
                // other cutters below.
                if (indexHead == -1)
                {
                    string strTemp = str;
                    str = "";
                    return strTemp;
                }
            }
            else
            {
                indexHead = str.IndexOf(cutter);
                if (indexHead == -1)
                {
                    string strTemp = str;
                    str = "";
                    return strTemp;
                }
            }
            // Head and rest are both trimmed and the separator is dropped, so str "A, B,C" with
            // ',' returns "A" and leaves str as "B,C".
            string strResult = str.Substring(0, indexHead);
            str = str.Substring(indexHead + 1, str.Length - indexHead - 1).Trim();
            return strResult.Trim();
        }

        /// <summary>
        /// 在不修改原字符串内容的情况下，得到头部开始到第一个分割符为止的字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetHead(string str, char cutter)
        {
            // Finds the separator the same way RemoveHead does but leaves the caller's string
            // alone. With no separator the string comes back untrimmed, while a found head is
            // trimmed.
            if (String.IsNullOrEmpty(str))
                return null;
            int indexHead;
            if (cutter == ' ')
            {
                // 支持以空格或Tab来分割
                indexHead = str.IndexOf(' ');
                if (indexHead == -1)
                {
                    // 尝试使用Tab来分割
                    indexHead = str.IndexOf('\t');
                }

                if (indexHead == -1)
                {
                    return str;
                }
            }
            else
            {
                indexHead = str.IndexOf(cutter);
                if (indexHead == -1)
                {
                    return str;
                }
            }
            string strResult = str.Substring(0, indexHead);
            return strResult.Trim();
        }
        #endregion RemoveHeadUtilty

        #region GetValueFromParse

        /// <summary>
        /// 得到以等号为分割符的Name和DoubleValue(UnitName)
        /// </summary>
        /// <param name="str"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDoubleValue(string str, ref DoubleValue value)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            // Input with no '=' has only one piece and gives null.
            string[] strArray = CutByEqual(str);
            if (strArray.Length < 2)
                return null;
            double dValue;
            // A value that fails to parse sets Value to 0, because TryParse writes 0 to its out
            // argument on failure.
            double.TryParse(strArray[1], out dValue);
            value.Value = dValue;
            // The first '(' and the first ')' of the whole line are used, so "TEMP(C)=25" gives
            // Unit "C", Value 25 and returns "TEMP". Without a valid pair, Unit keeps its earlier
            // value.
            int indexOfLeftPhrase = str.IndexOf('(');
            int indexOfRightPhrase = str.IndexOf(')');
            if ((indexOfLeftPhrase != -1) && (indexOfRightPhrase != -1) && (indexOfLeftPhrase < indexOfRightPhrase))
            {
                value.Unit = str.Substring(indexOfLeftPhrase + 1, indexOfRightPhrase - indexOfLeftPhrase - 1);
            }
            if (indexOfLeftPhrase == -1)
            {
                return strArray[0];
            }
            else
            {
                // The '(' index is measured on the whole line but is used to cut the left piece,
                // so the parenthesis has to lie left of '='.
                return strArray[0].Substring(0, indexOfLeftPhrase);
            }
        }

        /// <summary>
        /// 得到以等号为分割符的Name和DoubleValue(UnitName)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static DoubleValue GetDoubleValue(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            DoubleValue value = new DoubleValue();
            // The new object is returned even when parsing stops early, for example when there is
            // no '='. Callers then get an object left as its constructor made it, not null.
            ParseUtilty.GetDoubleValue(str, ref value);
            return value;
        }

        /// <summary>
        /// 得到括号中的值，一般为P10,P760，如HYSYS的遗留数据中有括号包含的P10,P760，此时返回数组为一个长度为2, 否则返回长度为1
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] GetPairStringInBracket(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            int indexOfLeftPhrase = str.IndexOf('(');
            int indexOfRightPhrase = str.IndexOf(')');
            string str1 = "";
            if ((indexOfLeftPhrase != -1) && (indexOfRightPhrase != -1) && (indexOfLeftPhrase < indexOfRightPhrase))
            {
                str1 = str.Substring(indexOfLeftPhrase + 1, indexOfRightPhrase - indexOfLeftPhrase - 1);
            }

            // CutByComma returns null for the empty string that is used when there is no valid
            // bracket pair.
            string[] strArray = CutByComma(str1);

            // Non-empty input always gives at least two items: "X(P10,P760)" gives ["P10",
            // "P760"], "X(C)" gives ["C", ""] and "X" gives ["", ""]. Three or more bracket items
            // are returned as they are.
            if (strArray == null || strArray.Length == 0)
            {
                return new string[] { string.Empty, string.Empty };
            }
            else if (strArray.Length == 1)
            {
                return new string[] { strArray[0], string.Empty };
            }
            else
            {
                return strArray;
            }
        }

        /// <summary>
        /// 得到括号中的值，一般为P10,P760
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] GetStringsInBracket(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            int indexOfLeftPhrase = str.IndexOf('(');
            int indexOfRightPhrase = str.IndexOf(')');
            string str1 = "";
            if ((indexOfLeftPhrase != -1) && (indexOfRightPhrase != -1) && (indexOfLeftPhrase < indexOfRightPhrase))
            {
                str1 = str.Substring(indexOfLeftPhrase + 1, indexOfRightPhrase - indexOfLeftPhrase - 1);
            }

            string[] strArray = CutByComma(str1);

            // Unlike GetPairStringInBracket there is no padding. A missing or empty bracket gives
            // null, and the length follows the bracket content.
            if (strArray == null || strArray.Length == 0)
            {
                return null;
            }
            else
            {
                return strArray;
            }
        }

        /// <summary>
        /// 得到等号分割的Name和Value(Type(Unit))
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetTypeUnitValue(string str, ref TypeUnitValue value)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            string[] strArray = CutByEqual(str);
            if (strArray.Length < 2)
                return null;
            double dValue;
            double.TryParse(strArray[1], out dValue);
            value.Value = dValue;
            int indexOfLeftPhrase = str.IndexOf('(');
            int indexOfRightPhrase = str.IndexOf(')');
            if ((indexOfLeftPhrase != -1) && (indexOfRightPhrase != -1) && (indexOfLeftPhrase < indexOfRightPhrase))
            {
                // The ?? covers empty parentheses, for which CutByComma returns null.
                string[] strArray2 = CutByComma(str.Substring(indexOfLeftPhrase + 1, indexOfRightPhrase - indexOfLeftPhrase - 1)) ?? new string[0];
                if (strArray2.Length >= 1)
                {
                    // A first item that matches one of these codes, ignoring case, is stored as
                    // the type, and anything else as the unit. "FLOW(WT,KG/H)=10" gives Type "WT",
                    // Unit "KG/H", Value 10 and Name "FLOW", while "T(C)=25" sets only Unit "C".
                    switch (strArray2[0].Trim().ToUpper())
                    {
                        case "WT":
                        case "W":
                        case "V":
                        case "M":
                        case "G":
                        case "VOL":
                        case "LV":
                        case "GV":
                            value.Type = strArray2[0];
                            break;
                        default:
                            value.Unit = strArray2[0];
                            break;
                    }
                }
                // A second item is always the unit, and it overwrites a unit taken from the first
                // item.
                if (strArray2.Length > 1)
                    value.Unit = strArray2[1];
            }

            if (indexOfLeftPhrase == -1)
            {
                value.Name = strArray[0];
            }
            else
            {
                value.Name = strArray[0].Substring(0, indexOfLeftPhrase);
            }
            // Unlike the other readers, this one also stores the name on the value before
            // returning it.
            return value.Name;
        }

        /// <summary>
        /// 得到等号分割的Name和Value(Type(Unit))
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static TypeUnitValue GetTypeUnitValue(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            TypeUnitValue value = new TypeUnitValue();
            ParseUtilty.GetTypeUnitValue(str, ref value);
            return value;
        }

        /// <summary>
        /// 得到行中的斜杠数
        /// </summary>
        /// <param name="str"></param>
        /// <param name="nPreSlash"></param>
        /// <returns></returns>
        public static int GetSlashLength(string str, int nPreSlash)
        {
            if (String.IsNullOrEmpty(str))
                return 0;
            // count advances with i in the loop header, but break skips that step. The result is
            // therefore the index of the stopping comma, or str.Length when the loop runs out.
            int count = 0;
            //用TempSlashCount
            int iTempSlashCount = 0;

            for (int i = 0; i < str.Length; count++, i++)
            {
                char ch = str[i];
                // Commas are counted since the last '/', and the loop stops at the nPreSlash-th
                // one. For "a,b/c,d,e" with 2, the slash at index 3 resets the count and the
                // result is 7, the comma before e. An nPreSlash of zero or less never matches and
                // gives the full length.
                if (ch == ',')
                {
                    if (++iTempSlashCount == nPreSlash)
                        break;
                }
                else if (ch == '/')
                    iTempSlashCount = 0;
            }
            return count;
        }

        /// <summary>
        /// 得到等号右边的值并将其转换为字符串
        /// </summary>
        /// <param name="strSource"></param>
        /// <returns></returns>
        public static string GetStringValue(string strSource)
        {
            if (String.IsNullOrEmpty(strSource))
                return null;
            // With no '=', IndexOf gives -1 and the whole string comes back trimmed. "A = 5 "
            // gives "5".
            return strSource.Substring(strSource.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 得到小括号中的值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetParentheses(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            int indexOfLeftPhrase = str.IndexOf('(');
            int indexOfRightPhrase = str.IndexOf(')');
            // The first '(' and the first ')' are used. "()" gives "", while a missing pair or a
            // ')' before the '(' gives null.
            if ((indexOfLeftPhrase != -1) && (indexOfRightPhrase != -1) && (indexOfLeftPhrase < indexOfRightPhrase))
            {
                return str.Substring(indexOfLeftPhrase + 1, indexOfRightPhrase - indexOfLeftPhrase - 1);
            }
            return null;
        }

        /// <summary>
        /// 返回出Qualifier(Value)
        /// </summary>
        /// <param name="str"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetQualifierValue(string str, ref QualifierValue value)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            string[] strArray = null;

            // '=' is checked first, so "SpecGrav(60)=0.8" splits there even if the line also holds
            // spaces. A line with spaces but no '=' splits on the spaces.
            if (str.Contains('='))
            {
                strArray = CutByEqual(str);
            }
            else if (str.Contains(' '))
            {
                strArray = CutBySpace(str);
            }
            else
            {
                // 类似;SpecGrav(60)或者SpecGrav
                string _strValue = String.Empty;
                string _strName = String.Empty;
                // With no separator, slot 0 gets the text up to and including the first ')' and
                // slot 1 gets the text after it. "SpecGrav(60)" gives ["SpecGrav(60)", ""], so
                // Value is "", Qualifier is "60" and "SpecGrav" is returned. With no ')', the
                // whole line goes in slot 0.
                int indexOfRight = str.IndexOf(')');
                if ((indexOfRight != -1))
                {
                    _strName = str.Substring(indexOfRight + 1);
                    _strValue = str.Substring(0, str.Length-_strName.Length);
                }
                else
                {
                    _strName = String.Empty;
                    _strValue = str;
                }

                strArray = new string[] { _strValue, _strName };
            }

            // A space-split line with only one token, such as " X", has no value.
            value.Value = strArray.Length > 1 ? strArray[1] : string.Empty;
            int indexOfLeftPhrase = str.IndexOf('(');
            int indexOfRightPhrase = str.IndexOf(')');
            // Qualifier is set only for a valid pair and otherwise keeps its earlier value. The
            // name cut below again needs the '(' to lie inside slot 0.
            if ((indexOfLeftPhrase != -1) && (indexOfRightPhrase != -1) && (indexOfLeftPhrase < indexOfRightPhrase))
            {
                value.Qualifier = str.Substring(indexOfLeftPhrase + 1, indexOfRightPhrase - indexOfLeftPhrase - 1);
            }
            if (indexOfLeftPhrase == -1)
            {
                return strArray[0];
            }
            else
            {
                return strArray[0].Substring(0, indexOfLeftPhrase);
            }
        }

        /// <summary>
        /// 返回出Qualifier(Value)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static QualifierValue GetQualifierValue(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            QualifierValue value = new QualifierValue();
            ParseUtilty.GetQualifierValue(str, ref value);
            return value;
        }

        /// <summary>
        /// 返回出等号分割的Name和Value和FirstUnit,SecondUnit
        /// </summary>
        /// <param name="str"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetTwoUnitsDoubleValue(string str, ref TwoUnitsDoubleValue value)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            string[] strArray = CutByEqual(str);
            if (strArray.Length < 2)
                return null;
            double dValue;
            double.TryParse(strArray[1], out dValue);
            // Value is stored before the units are checked, so a line without units still sets
            // Value even though null is returned.
            value.Value = dValue;
            int indexOfLeftPhrase = str.IndexOf('(');
            int indexOfRightPhrase = str.IndexOf(')');

            string strTemp = "";
            if ((indexOfLeftPhrase != -1) && (indexOfRightPhrase != -1) && (indexOfLeftPhrase < indexOfRightPhrase))
            {
                strTemp = str.Substring(indexOfLeftPhrase + 1, indexOfRightPhrase - indexOfLeftPhrase - 1);
            }

            // CutByComma gives null when there are no parentheses or they are empty, and the
            // method then returns null with both units untouched. "DENS(KG/M3,C)=800" gives
            // FirstUnit "KG/M3", SecondUnit "C" and Value 800, and returns "DENS".
            string[] strArray2 = CutByComma(strTemp);
            if (strArray2 == null)
                return null;
            value.FirstUnit = strArray2[0];
            if (strArray2.Length > 1)
                value.SecondUnit = strArray2[1];
            if (indexOfLeftPhrase == -1)
            {
                return strArray[0];
            }
            else
            {
                return strArray[0].Substring(0, indexOfLeftPhrase);
            }
        }

        /// <summary>
        /// 返回出等号分割的Name和Value和FirstUnit,SecondUnit
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static TwoUnitsDoubleValue GetTwoUnitsDoubleValue(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            TwoUnitsDoubleValue value = new TwoUnitsDoubleValue();
            ParseUtilty.GetTwoUnitsDoubleValue(str, ref value);
            return value;
        }

        /// <summary>
        /// Reads "x,y/x,y/..." into a map from x to y. Segments that are empty, hold one item, or
        /// whose first two items do not both parse are skipped. A repeated x throws from
        /// Dictionary.Add. Returns null, not an empty map, when no pair parses.
        /// </summary>
        public static Dictionary<double, double> GetTableValues(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;

            Dictionary<double, double> dic = new Dictionary<double, double>();
            // "1,2/3,4" becomes {1: 2, 3: 4}. Because CutByComma is used, a pair written inside
            // parentheses, such as "(1,2)", stays as one item and its segment is skipped.
            string[] strArray = CutBySlash(str);

            foreach (string item in strArray)
            {
                string[] strArray2 = CutByComma(item.Trim());
                double xValue, yValue;
                // double.TryParse without a culture argument follows the current culture's number
                // format.
                if (strArray2 != null && strArray2.Length > 1 && double.TryParse(strArray2[0].Trim(), out xValue) && double.TryParse(strArray2[1].Trim(), out yValue))
                {
                    dic.Add(xValue, yValue);
                }
            }
            return dic.Count > 0 ? dic : null;
        }

        /// <summary>
        /// Drops the leading keyword, up to the first space or tab, then truncates each x to int.
        /// Keys 1.2 and 1.7 both become 1, and the second Add throws. A line with no pairs gives an
        /// empty map.
        /// </summary>
        public static Dictionary<int, double> GetIntDoubleDic(string str)
        {
            // Null input passes through RemoveHead and GetTableValues as null and gives an empty
            // map. "TABLE 1.5,10/2,20" becomes "1.5,10/2,20" and then {1: 10, 2: 20}. A line with
            // no space keeps its first token, because RemoveHead then returns the whole string.
            str = RemoveHead(str, ' ');
            Dictionary<int, double> dic = new Dictionary<int, double>();
            Dictionary<double, double> originalDic = GetTableValues(str);
            foreach (KeyValuePair<double, double> kvp in originalDic ?? new Dictionary<double, double>())
            {
                dic.Add((int)kvp.Key, kvp.Value);
            }

            return dic;
        }

        /// <summary>
        /// Reads a keyword line whose first bracket item is a unit and whose rest is an x,y table,
        /// and maps each truncated x to a DoubleValue built from that unit and y. str must be
        /// non-empty, because GetPairStringInBracket returns null for null or empty input and its
        /// first item is read at once.
        /// </summary>
        public static Dictionary<int, DoubleValue> GetDoubleValueDic(string str)
        {
            // DoubleValue中的Unit在进入该行代码前，已经通过GetPairStringInBracket切出
            string strUnit = GetPairStringInBracket(str)[0];
            str = RemoveHead(str, ' ');
            // When the unit text is still there after RemoveHead, every parenthesis and every copy
            // of the unit text is removed from the rest. "VISC (CP) 1,0.5/2,0.7" leaves "
            // 1,0.5/2,0.7" and gives keys 1 and 2 with unit "CP". With "VISC(CP) 1,0.5" the
            // bracket leaves with the keyword and nothing is replaced.
            if (!string.IsNullOrEmpty(strUnit) && str.Contains(strUnit))
            {
                str = str.Replace("(", "");
                str = str.Replace(")", "");
                str = str.Replace(strUnit, "");
            }
            
            Dictionary<int, DoubleValue> dic = new Dictionary<int, DoubleValue>();
            Dictionary<double, double> originalDic = GetTableValues(str);
            foreach (KeyValuePair<double, double> kvp in originalDic ?? new Dictionary<double, double>())
            {
                // The (int) cast truncates toward zero, so 2.9 and -0.5 become 2 and 0. Two x
                // values with the same integer part make Add throw.
                dic.Add((int)kvp.Key, new DoubleValue(strUnit, kvp.Value));
            }

            return dic;
        }

        /// <summary>
        /// Works like GetDoubleValueDic, but the bracket decides type and unit. With two items the
        /// second is the type and the first the unit; with one item, that item is the type and the
        /// unit stays empty. str must be non-empty for the same reason.
        /// </summary>
        public static Dictionary<int, TypeUnitValue> GetTypeUniteDic(string str)
        {
            string strType = string.Empty;
            string strUnit = string.Empty;
            // 与GetDoubleValueDic不同的是存储temperature的键值对时由于HYSYS的种种怪异性，因此供Temperature使用的{TT = (Type, Unit, Value), bbb = (323, C); 125,125}
            // 权且采用这种方式来形容，
            if (GetPairStringInBracket(str)[1].Length > 0)
            {
                strType = GetPairStringInBracket(str)[1];
                strUnit = GetPairStringInBracket(str)[0];
            }
            else
            {
                strType = GetPairStringInBracket(str)[0];
            }

            // Parentheses are not stripped here, so only a bracket joined to the keyword is
            // removed with it. "TT(C,WT) 1,100/2,200" gives type "WT", unit "C" and keys 1 and 2.
            // In "TT (C,WT) 1,100/2,200" the bracket stays in the first segment, which then fails
            // to parse and is skipped.
            str = RemoveHead(str, ' ');
            Dictionary<int, TypeUnitValue> dic = new Dictionary<int, TypeUnitValue>();
            Dictionary<double, double> originalDic = GetTableValues(str);
            foreach (KeyValuePair<double, double> kvp in originalDic ?? new Dictionary<double, double>())
            {
                dic.Add((int)kvp.Key, new TypeUnitValue(strUnit, strType, kvp.Value));
            }

            return dic;
        }

        public static bool IsAspenPlusInstalled()
        {
            bool bInstalled = false;
            try
            {
                using RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\Aspentech\\Aspen Plus\\CurVer");
                // Only the key's presence is tested and nothing under it is read. The using
                // declaration closes the key when the try block ends.
                if (rk != null)
                    bInstalled = true;
                else
                    bInstalled = false;
            }
            catch (Exception)
            {
                // Any exception is logged, and bInstalled stays false.
                DebugPrint.OutputDebugString(DebugLevel.Convert, WarningLevel.Error, P2Globalization.GetString("UnableGetAspneInfo"));
            }
            return bInstalled;
        }

        /// <summary>
        /// 得到等号分割的Name和Value(Qualifier)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetRangeValue(string str, ref RangeValue value)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            string[] strArray = CutByEqual(str);
            if (strArray.Length < 2)
                return null;
            
            // With nothing after '=', there is no range.
            string[] strArray2 = CutByComma(strArray[1]) ?? new string[0];

            // Start and end are set only when there are exactly two comma pieces, and both stay
            // strings. "T(C)=10,20" gives "10" and "20" with Qualifier "C" and returns "T", while
            // "T=5" or "T=1,2,3" leaves both unchanged.
            if (strArray2.Length == 2)
            {
                value.StartValue = strArray2[0];
                value.EndValue = strArray2[1];
            }

            int indexOfLeftPhrase = str.IndexOf('(');
            int indexOfRightPhrase = str.IndexOf(')');

            if ((indexOfLeftPhrase != -1) && (indexOfRightPhrase != -1) && (indexOfLeftPhrase < indexOfRightPhrase))
            {
                value.Qualifier = str.Substring(indexOfLeftPhrase + 1, indexOfRightPhrase - indexOfLeftPhrase - 1);
            }

            if (indexOfLeftPhrase == -1)
            {
                return strArray[0];
            }
            else
            {
                return strArray[0].Substring(0, indexOfLeftPhrase);
            }
        }

        /// <summary>
        /// 得到等号分割的Name和Value(Qualifier)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static RangeValue GetRangeValue(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            RangeValue value = new RangeValue();
            ParseUtilty.GetRangeValue(str, ref value);
            return value;
        }
        #endregion GetValueFromParse

        #region OtherUtil
        /// <summary>
        /// 获取形如"CHP=Value, RKS-BM=Value, ..."中的"CHP=Value", "RKS-BM=Value",...
        /// 存在CHP=Value C5+提示值情况，采用list方案处理
        /// </summary>
        /// <param name="propertyList">相关属性列表</param>
        /// <param name="strSource">字符串源</param>
        /// <returns>分割后的字符串数组，对于上述例子，返回["CHP=Value", "RKS-BM=Value"]</returns>
        public static List<PropertyPair> GetPropertySplit(List<string> propertyList, string strSource)
        {
            List<PropertyPair> results = new List<PropertyPair>();

            List<string> listStrSplits = new List<string>();
            // Maps each start index in strSource to the property name found there. The keys are
            // kept in ascending order, which sets the order of the slices.
            SortedList sortPositions = new SortedList();
            List<int> listPositions = new List<int>();
            Dictionary<string, List<int>> specialProps = new Dictionary<string, List<int>>();

            // propertyList is replaced by the revised list, and specialProps receives the
            // positions of names that also end longer names. Those positions are added first, so
            // at a shared start index they win over the plain search below.
            propertyList = GetCorrectPropertyList(propertyList, strSource, specialProps);
            if (specialProps.Count > 0)
            {
                foreach (string prop in specialProps.Keys)
                {
                    foreach (var subPos in specialProps[prop])
                    {
                        if (!sortPositions.ContainsKey(subPos))
                        {
                            sortPositions.Add(subPos, prop);
                        }
                    }
                }
            }

            // For each remaining name, its first occurrence is taken only if no name already
            // claims that index. All later occurrences are then added as well.
            foreach (string prop in propertyList)
            {
                int subPos = strSource.IndexOf(prop);
                if (subPos > -1 && !sortPositions.ContainsKey(subPos))
                {
                    sortPositions.Add(subPos, prop);

                    int iTemp = strSource.IndexOf(prop, subPos + 1);
                    while (iTemp > -1)
                    {
                        sortPositions.Add(iTemp, prop);

                        subPos = iTemp;
                        iTemp = strSource.IndexOf(prop, subPos + 1);
                    }
                }
            }

            // 获取每个结果在源字符串中的起始位置
            foreach (DictionaryEntry item in sortPositions)
            {
                listPositions.Add((int)item.Key);
            }

            int nStart = 0;
            int nEnd = 0;
            // Each slice runs from one name's start to the character before the next name's start,
            // and that character is dropped. For "CHP=1, RKS-BM=2", positions 0 and 7 give
            // "CHP=1," and "RKS-BM=2", and the trailing comma is removed further down.
            if (listPositions.Count >= 2)
            {
                for (int i = 0; i < listPositions.Count - 1; i++)
                {
                    nStart = listPositions[i];
                    nEnd = listPositions[i + 1];
                    int nLength = nEnd - nStart - 1;
                    var subStr = strSource.Substring(nStart, nLength).Trim();
                    listStrSplits.Add(subStr);
                }
                // 最后一个特殊(如果最后一个子序列中不包括","，那么此时nStart还是循环的最后一个序列index)
                var endStr = strSource.Substring(nEnd).Trim();
                // With one position or none, the whole trimmed line is the only slice, so any text
                // before a single found name stays in its content.
                listStrSplits.Add(endStr);
            }
            else
            {
                // 只有一个子序列
                listStrSplits.Add(strSource.Trim());
            }

            if (listStrSplits == null || listStrSplits.Count == 0)
            {
                return null;
            }

            // Pairs are built per position, so a line in which no name is found gives an empty
            // list. Each content keeps the name itself, such as "CHP=1", and not only the value.
            for (int i = 0; i < listPositions.Count; i++)
            {
                int nPos = listPositions[i];
                string key = (string)sortPositions[nPos];

                string content = listStrSplits[i].Trim();
                // 去掉结果值后面的逗号
                if (content.EndsWith(","))
                {
                    content = content.Substring(0, content.Length - 1);
                }

                PropertyPair pp = new PropertyPair(key, content);
                results.Add(pp);
            }

            return results;
        }

        /// <summary>
        /// 修正属性列表
        /// </summary>
        /// <param name="propertyList"></param>
        /// <param name="strSource"></param>
        /// <param name="specialProps">存储形如C5+=的属性值</param>
        /// <returns></returns>
        private static List<string> GetCorrectPropertyList(List<string> propertyList, string strSource, Dictionary<string, List<int>> specialProps)
        {
            // Names that no other entry contains are kept once. The rest take one of the two paths
            // below, and a contained name that fits neither path is dropped.
            List<string> revised = new List<string>();

            foreach (var prop in propertyList)
            {
                if (IsGoodProp(prop, propertyList) && !revised.Contains(prop))
                {
                    revised.Add(prop);
                }
                else
                {
                    List<string> otherProps = new List<string>();

                    // A name that ends a longer name gets its own positions. With "B" and "AB" in
                    // "AB=1, B=2", the B at index 1 is the tail of "AB" and is passed over, while
                    // the B at index 6 is recorded.
                    if (LocatedRightOfOtherProp(prop, propertyList, strSource, otherProps))
                    {
                        List<int> positions = new List<int>();
                        int startIndex = 0;
                        int pos = 0;
                        int i = 0;
                        while (i >= 0 && i < strSource.Length)
                        {
                            pos = strSource.IndexOf(prop, startIndex);
                            // A match at index 0 cannot be the tail of a longer name, so it is
                            // recorded and the search restarts after it. i is left alone because
                            // only startIndex drives IndexOf.
                            if (pos == 0)
                            {
                                // Equ-Rating-Overdesign=56.78; C5+=78.9是合法的，需要识别提取出来，否则存储到DOM中的数据少于P2的数据
                                positions.Add(pos);
                                startIndex = prop.Length;
                                continue;
                            }
                            else if (pos > 0)
                            {
                                // An occurrence counts only when, for every longer name, that
                                // name's first match from startIndex does not end exactly where
                                // this occurrence ends. conditionMeeted is set once the last
                                // longer name has been checked without such a match.
                                bool conditionMeeted = false;
                                foreach (var other in otherProps)
                                {
                                    if (pos + prop.Length - other.Length >= 0 && strSource.IndexOf(other, startIndex) == pos + prop.Length - other.Length)
                                    {
                                        startIndex = pos + prop.Length + 1;
                                        break;
                                    }
                                    else if (otherProps[otherProps.Count - 1] == other)
                                    {
                                        startIndex = pos + 1;
                                        conditionMeeted = true;
                                    }
                                }

                                if (conditionMeeted)
                                {
                                    positions.Add(pos);
                                }

                                // i only controls the loop, and it turns negative when IndexOf
                                // finds nothing more.
                                i = pos + 1;
                            }
                            else
                            {
                                i = pos;
                            }
                        }

                        if (positions.Count > 0)
                        {
                            specialProps.Add(prop, positions);
                        }
                    }
                    else if (strSource.IndexOf(prop) >= 0)
                    {
                        // CHP-BM
                        string str = ModifyKey(prop, strSource);
                        // A contained name that occurs in the line is replaced by the key
                        // ModifyKey finds there, which carries the delimiter after it. "CHP-BM" in
                        // "CHP-BM=1, CHP-BM-OD=2" becomes "CHP-BM=" and so no longer matches
                        // inside "CHP-BM-OD". An empty result is not added.
                        if (!string.IsNullOrEmpty(str) && !revised.Contains(str))
                            revised.Add(str);
                    }
                }
            }
            return revised;
        }

        /// <summary>
        /// 满足Vdot与Vdot(mass)情况
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="propertyList"></param>
        /// <returns></returns>
        private static bool IsGoodProp(string propName, List<string> propertyList)
        {
            // Returns false when any other entry contains propName anywhere, as "Vdot(mass)"
            // contains "Vdot". An entry equal to propName does not count, so duplicates alone
            // never make this false.
            foreach (var prop in propertyList)
            {
                if (prop.Contains(propName) && prop != propName)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 形如C5+=及CHP-BM形势
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="propertyList"></param>
        /// <param name="strSource"></param>
        /// <returns></returns>
        private static bool LocatedRightOfOtherProp(string propName, List<string> propertyList, string strSource, List<string> OtherProps)
        {
            // 满足C5+=及CHP-BM情况
            foreach (var prop in propertyList)
            {
                // Collects into OtherProps every other entry that ends with propName, as "AB" does
                // for "B". strSource is not read, and the caller passes in a fresh list each time.
                if (prop.EndsWith(propName) && prop != propName)
                {
                    OtherProps.Add(prop);
                }
            }
            return OtherProps.Count > 0;
        }

        /// <summary>
        /// 修改CHP-BM-OD
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="strSource"></param>
        /// <returns></returns>
        private static string ModifyKey(string propName, string strSource)
        {
            string val = string.Empty;

            bool foot = false;
            int start = 0;
            int end = 0;
            // Walks the occurrences of propName from the left and stops at the first one followed
            // by '=', '(', ',' or a space, or with at most one character after it. The result is
            // that match plus the one following character, so "CHP-BM" in "CHP-BM=1" gives
            // "CHP-BM=".
            while (!foot && end >= 0)
            {
                end = strSource.IndexOf(propName, start);
                int indexEnd = end + propName.Length;
                // A match that ends at the end of the string has no tail and is taken as it is.
                char tail = indexEnd < strSource.Length ? strSource[indexEnd] : '\0';
                if (tail == '=' || tail == '(' || tail == ',' || tail == ' ' || indexEnd >= strSource.Length - 1)
                {
                    foot = true;
                    start = end;
                    end = Math.Min(indexEnd + 1, strSource.Length);
                }
                else if (strSource[indexEnd - 1] == '(')
                {
                    // 特殊情况Minimum-Surface-Tension(Local,Far-Zone)-HD也可做相应的处理
                    for (int j = indexEnd; j < strSource.Length - 1; j++)
                    {
                        if (strSource[j] == ')')
                        {
                            foot = true;
                            start = end;
                            end = j + 1;
                            break;
                        }
                    }
                }
                else
                {
                    // Any other match is passed over, and the search goes on from the end of that
                    // match.
                    start = indexEnd;
                }
            }
            // If the loop ends without a qualifying match, foot stays false and "" is returned.
            if (foot)
            {
                val = strSource.Substring(start, end - start);
            }
            return val;
        }
        #endregion OtherUtil

        /// <summary>
        /// Reads the items in the first parentheses of a property name into the three ref
        /// arguments, with later items overwriting earlier ones. A name with no '(' leaves all
        /// three untouched. "X(LV,C,50)" sets flowbasis "LV", unit "C" and refValue 50.
        /// </summary>
        public static void GetFlowbasisAndUnit(string propName, ref string flowbasis, ref string unit, ref double refValue)
        {
            if (!propName.Contains('('))
                return;
            // A '(' with no ')' after it, or empty parentheses, give no items.
            string[] strArrayBracket = CutByComma(GetParentheses(propName)) ?? new string[0];
            foreach (string item in strArrayBracket)
            {
                double dValue;
                // A numeric item is taken as the reference value before any code is matched.
                if (double.TryParse(item, out dValue))
                {
                    refValue = dValue;
                    continue;
                }
                // Codes match ignoring case, and basis codes are stored in the case they were
                // written in. P10 and P760 are passed over, W and VOL are stored as WT and V, IP
                // and EP store -10 and -100 in refValue, and any other text becomes the unit.
                switch (item.ToUpper())
                {
                    case "P10":
                    case "P760":
                        break;
                    case "M":
                    case "WT":
                    case "LV":
                    case "GV":
                    case "G":
                    case "V":
                        flowbasis = item;
                        break;
                    case "W":
                        flowbasis = "WT";
                        break;
                    case "VOL":
                        flowbasis = "V";
                        break;
                    case "IP":
                        refValue = -10;
                        break;
                    case "EP":
                        refValue = -100;
                        break;
                    default:
                        unit = item;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// One slice from GetPropertySplit. Name is the matched property key, and Content is the
    /// trimmed text from that key up to the next one, with a trailing comma removed.
    /// </summary>
    public class PropertyPair
    {
        // 属性
        public string Name
        {
            get;set;
        }

        // 字符串
        public string Content
        {
            get; set;
        }

        public PropertyPair(string name, string content)
        {
            Name = name;
            Content = content;
        }
    }

    /// <summary>
    /// Holds six counts, three for P2 and three for HYSYS. Each setter stores the value and then
    /// raises PropertyChanged with the property's name, even when the value has not changed.
    /// </summary>
    public class Report : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private int nP2ObjectCount;
        public int P2ObjectCount
        {
            get { return nP2ObjectCount; }
            set
            {
                nP2ObjectCount = value;
                if (PropertyChanged != null)
                {
                    // The string passed here must match the property name exactly, or bindings
                    // listening for that property will not refresh.
                    PropertyChanged(this, new PropertyChangedEventArgs("P2ObjectCount"));
                }
            }
        }

        private int nHYSYSObjectCount;
        public int HYSYSObjectCount
        {
            get { return nHYSYSObjectCount; }
            set
            {
                nHYSYSObjectCount = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HYSYSObjectCount"));
                }
            }
        }

        private int nP2StreamCount;
        public int P2StreamCount
        {
            get { return nP2StreamCount; }
            set
            {
                nP2StreamCount = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("P2StreamCount"));
                }
            }
        }

        private int nHYSYSStreamCount;
        public int HYSYSStreamCount
        {
            get { return nHYSYSStreamCount; }
            set
            {
                nHYSYSStreamCount = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HYSYSStreamCount"));
                }
            }
        }

        private int nP2EquipmentCount;
        public int P2EquipmentCount
        {
            get { return nP2EquipmentCount; }
            set
            {
                nP2EquipmentCount = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("P2EquipmentCount"));
                }
            }
        }

        private int nHYSYSEquipmentCount;
        public int HYSYSEquipmentCount
        {
            get { return nHYSYSEquipmentCount; }
            set
            {
                nHYSYSEquipmentCount = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HYSYSEquipmentCount"));
                }
            }
        }

        public Report()
        {

        }

        /// <summary>
        /// Sets each P2 count to zero through its property, so three change events are raised. The
        /// HYSYS counts are left alone.
        /// </summary>
        public void ResetP2()
        {
            P2ObjectCount = 0;
            P2StreamCount = 0;
            P2EquipmentCount = 0;
        }

        /// <summary>
        /// Mirrors ResetP2 for the three HYSYS counts, again raising one event per count.
        /// </summary>
        public void ResetHYSYS()
        {
            HYSYSObjectCount = 0;
            HYSYSStreamCount = 0;
            HYSYSEquipmentCount = 0;
        }
    }
}
