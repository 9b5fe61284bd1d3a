/*
 * Parses one DEFINE expression of the form "<property> AS <reference> [operator <reference>]" into
 * a main property, up to two references (type, ID, property, component range), a phase, a tray, a
 * dry flag and a calculator link. The constructor drives the parse: GetOperator finds the
 * operator, and each side goes through SetValue, which first strips a component definition via
 * RemoveComponentDef and setComponentData. DefineLinktoCalculator runs last. Afterwards one of the
 * SetGlobalProperty overloads compares the reference IDs with a block's own IDs to mark the define
 * global. All results live in the object's properties, and PHASE and TrayNumber are shared by both
 * sides.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Common
{
    public class DEFINE
    {
        /// <summary>
        /// The full expression as passed in, kept even when it fails to parse.
        /// </summary>
        public string P2DefineExpression { get; set; }

        public string MainProperty { get; set; }

        public string FirstRefType { get; set; }

        public string FirstRefID { get; set; }

        public string FirstRefProperty { get; set; }

        /// <summary>
        /// Filled by setComponentData from a COMP= or COMPONENT= number in the first reference;
        /// stays 0 when none is given.
        /// </summary>
        public int FirstRefCStartComp { get; set; }

        //This value was set to zero if there is no compoment defination
        //That is 0 not "COMP" defination
        public int FirstRefCEndComp { get; set; }

        /// <summary>
        /// Operator keyword from GetOperator, or null when the expression has a single reference.
        /// </summary>
        public string OperatorName { get; set; }

        /// <summary>
        /// The parsing constructor never assigns this; GetValueAsDouble reads it.
        /// </summary>
        public string Value { get; set; }

        public string SecondRefType { get; set; }

        public string SecondRefID { get; set; }

        public string SecondRefProperty { get; set; }

        public int SecondRefCStartComp { get; set; }

        //This value was set to zero if there is no compoment defination
        //That is 0 not "COMP" defination
        public int SecondRefCEndComp { get; set; }

        /// <summary>
        /// SetGlobalProperty only ever sets this to true; neither overload clears it.
        /// </summary>
        public bool bGlobalDefine { get; set; }

        public string MainObjID { get; set; }

        /// <summary>
        /// This value indicate whether the result was dry.
        /// </summary>
        public bool bDryRate { get; set; }

        public bool bConverted { get; set; }

        /// <summary>
        /// Set true by DefineLinktoCalculator; nothing here sets it back to false.
        /// </summary>
        public bool bLinkToCalculator { get; set; }

        /// <summary>
        /// Taken from a PHASE= token in either reference; the object holds one PHASE, so a value in
        /// the second reference replaces the first's.
        /// </summary>
        public string PHASE { get; set; }

        /// <summary>
        /// -1 until a TRAY= token is parsed; like PHASE, it is shared by both references.
        /// </summary>
        private int _trayNO = -1;

        public int TrayNumber
        {
            get { return _trayNO; }
            set { _trayNO = value; }
        }

        public string sColumnSpecName { get; set; }

        public DEFINE()
        {
        }

        /// <summary>
        /// Splits at the first " AS " (case-sensitive, with text before it) into MainProperty and
        /// the reference text, then parses one or two references with SetValue. Example: "FLOW AS
        /// STREAM=S1 RATE PLUS STREAM=S2 RATE" gives MainProperty FLOW, operator PLUS, and the
        /// parts "STREAM=S1 RATE" and "STREAM=S2 RATE". Without " AS ", only MainObjID and
        /// P2DefineExpression are set and a note is logged.
        /// </summary>
        public DEFINE(string DefineExpress, string BlockName, string ID)
        {
            MainObjID = ID;
            P2DefineExpression = DefineExpress;

            int i = DefineExpress.IndexOf(" AS ");
            if (i > 0)
            {
                // These locals hide the properties of the same names, which is why the assignments
                // below go through this. SetValue fills them by ref, and they are then copied
                // across.
                string FirstRefType = string.Empty;
                string FirstRefID = string.Empty;
                string FirstRefProperty = string.Empty;
                bool bDryRate = false;

                MainProperty = DefineExpress.Substring(0, i).Trim();

                string strExpress = DefineExpress.Substring(i + 4).Trim();
                OperatorName = GetOperator(strExpress);
                if (!string.IsNullOrEmpty(OperatorName))
                {
                    // The operator is split out wherever it occurs, so the expression is used only
                    // if it splits into exactly two parts. An ID that contains the operator text
                    // gives more parts and leaves both references unset. MULTIPLIEDBY is found in
                    // any case, so it is split in any case too.
                    if (OperatorName == "MULTIPLIEDBY")
                    {
                        strExpress = Regex.Replace(strExpress, OperatorName, OperatorName, RegexOptions.IgnoreCase);
                    }
                    string[] strTmp = strExpress.Split(new string[] { OperatorName }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (strTmp.Length == 2)
                    {
                        SetValue(strTmp[0].Trim(), ref FirstRefType, ref FirstRefID, ref FirstRefProperty, ref bDryRate, true);
                        this.FirstRefType = FirstRefType;
                        this.FirstRefID = FirstRefID;
                        this.FirstRefProperty = FirstRefProperty;
                        // bDryRate starts false in a new object, and the local is not reset
                        // between the two SetValue calls, so DRY in either reference leaves the
                        // result true.
                        if (!this.bDryRate)
                        {
                            this.bDryRate = bDryRate;
                        }

                        // SetValue writes only the fields it finds, so without this reset a second
                        // reference that lacks Type=ID would inherit the first reference's values.
                        FirstRefType = string.Empty;
                        FirstRefID = string.Empty;
                        FirstRefProperty = string.Empty;

                        // Splitting "A PLUS,B" on PLUS leaves ",B"; the leading comma is dropped
                        // here.
                        if (strTmp[1].StartsWith(","))
                        {
                            strTmp[1] = strTmp[1].Remove(0, 1);
                        }

                        SetValue(strTmp[1].Trim(), ref FirstRefType, ref FirstRefID, ref FirstRefProperty, ref bDryRate, false);
                        this.SecondRefType = FirstRefType;
                        this.SecondRefID = FirstRefID;
                        this.SecondRefProperty = FirstRefProperty;

                        if (!this.bDryRate)
                        {
                            this.bDryRate = bDryRate;
                        }
                    }
                }
                else
                {
                    SetValue(strExpress, ref FirstRefType, ref FirstRefID, ref FirstRefProperty, ref bDryRate, true);
                    this.FirstRefType = FirstRefType;
                    this.FirstRefID = FirstRefID;
                    this.FirstRefProperty = FirstRefProperty;
                    // Empty rather than null, because SetGlobalProperty calls ToUpper on
                    // SecondRefType.
                    this.SecondRefType = string.Empty;
                    this.SecondRefID = string.Empty;
                    this.SecondRefProperty = string.Empty;
                    this.bDryRate = bDryRate;
                }
                DefineLinktoCalculator();
            }
            else
            {
                DebugPrint.OutputDebugString(DebugLevel.BuildP2Object, WarningLevel.Notes, string.Format("Build P2 {0}(ID={1}): wrong DEFINE expression \"{2}\"", BlockName, ID, DefineExpress));
            }
        }

        /// <summary>
        /// Upper-cases and trims each type, so "calc1" and " Calculator" both count; the flag is
        /// only ever raised here.
        /// </summary>
        private void DefineLinktoCalculator()
        {
            //The DEFINE expression can has two format: define A as 20 or define a as @calc1
            //So the first item can't be empty or a constant
            if ((!string.IsNullOrEmpty(this.FirstRefType) && this.FirstRefType.ToUpper().Trim().StartsWith("CALC")) ||
                (!string.IsNullOrEmpty(this.SecondRefType) && this.SecondRefType.ToUpper().Trim().StartsWith("CALC")))
            {
                this.bLinkToCalculator = true;
            }
        }

        /// <summary>
        /// Removes any component definition first, so its numbers don't reach the token parsing,
        /// then splits the text into tokens with ParseUtilty.CutBySpaceOrComma. With two tokens,
        /// the one holding "=" is cut by ParseUtilty.CutByEqual into Type and ID and the other
        /// becomes the property, in either order. One token is a constant or bare property and
        /// leaves Type and ID as they were. PHASE=, TRAY=, WET and DRY are recognised only with
        /// three or more tokens, and there the last plain token wins Prop.
        /// </summary>
        private void SetValue(string strExpress, ref string Type, ref string ID, ref string Prop, ref bool bWetOrDry, bool bFirst)
        {
            if (strExpress.ToUpper().Contains("COMP=") || strExpress.ToUpper().Contains("COMPONENT="))
            {
                strExpress = RemoveComponentDef(strExpress, bFirst);
            }

            string[] strTmp = ParseUtilty.CutBySpaceOrComma(strExpress);
            if (strTmp.Length == 2)
            {
                string str1 = strTmp[0].Trim();
                string str2 = strTmp[1].Trim();
                string[] strTmp1;
                if (str1.Contains("="))
                {
                    strTmp1 = ParseUtilty.CutByEqual(str1);
                    Type = strTmp1[0].Trim();
                    ID = strTmp1[1].Trim();
                    Prop = str2;
                }
                else
                {
                    strTmp1 = ParseUtilty.CutByEqual(str2);
                    Type = strTmp1[0].Trim();
                    ID = strTmp1[1].Trim();
                    Prop = str1;
                }
            }
            else if (strTmp.Length == 1)
            {
                //The defined value was a constant
                Prop = strTmp[0].Trim();
            }
            else
            {
                foreach (string str in strTmp)
                {
                    if (str.Contains("="))
                    {
                        if (str.ToUpper().StartsWith("PHASE"))
                        {
                            PHASE = ParseUtilty.GetStringValue(str);
                        }
                        else if (str.ToUpper().StartsWith("TRAY"))
                        {
                            // int.Parse throws FormatException when the TRAY value is not a whole
                            // number.
                            TrayNumber = int.Parse(ParseUtilty.GetStringValue(str));
                        }
                        else
                        {
                            string[] strTmp1 = ParseUtilty.CutByEqual(str);
                            Type = strTmp1[0].Trim();
                            ID = strTmp1[1].Trim();
                        }
                    }
                    else
                    {
                        if (str.ToUpper() == "WET")
                        {
                            bWetOrDry = false;
                        }
                        else if (str.ToUpper() == "DRY")
                        {
                            bWetOrDry = true;
                        }
                        else
                        {
                            Prop = str;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// double.TryParse here uses the current culture; a null or unparsable Value throws.
        /// </summary>
        public double GetValueAsDouble()
        {
            double value;
            if (double.TryParse(this.Value, out value))
            {
                return value;
            }
            throw new System.Exception("Failed ot parse Value of " + this.Value + " to double");
        }

        /// <summary>
        /// A define is global when it has no first reference ID, when its second reference is a
        /// calculator, or when a reference ID points outside this block, its feeds and its
        /// products.
        /// </summary>
        public void SetGlobalProperty(string ID, List<string> Feeds, List<string> Products)
        {
            if (string.IsNullOrEmpty(this.FirstRefID))
            {
                bGlobalDefine = true;
            }
            else
            {
                // Reached only when FirstRefID is set, and in that case the parsing constructor
                // has assigned SecondRefType a string, so ToUpper has a value to work on. Example:
                // with ID T1 and Feeds {S1}, FirstRefID S1 and no second ID stays local, while
                // FirstRefID S9 is global.
                if (this.SecondRefType.ToUpper().StartsWith("CALC"))
                {
                    bGlobalDefine = true;
                }
                else if ((FirstRefID != ID && !Feeds.Contains(this.FirstRefID) && !Products.Contains(this.FirstRefID)) ||
                         (!string.IsNullOrEmpty(SecondRefID) && SecondRefID != ID && !Feeds.Contains(this.SecondRefID) && !Products.Contains(this.SecondRefID)))
                {
                    bGlobalDefine = true;
                }
            }
        }

        /// <summary>
        /// Looks only at the second reference. When there is none, the flag is left as it is. A
        /// calculator, or an ID outside the block, its feeds, products, sub-blocks and real
        /// products, makes the define global.
        /// </summary>
        public void SetGlobalProperty(string ID, List<string> Feeds, List<string> Products, List<string> SubBlocks, List<string> RealProducts)
        {
            if (string.IsNullOrEmpty(this.SecondRefType))
            {
                return;
            }

            if (this.SecondRefType.ToUpper().StartsWith("CALC"))
            {
                bGlobalDefine = true;
            }
            else if (SecondRefID != ID && !Feeds.Contains(this.SecondRefID) && !Products.Contains(this.SecondRefID) &&
                     !SubBlocks.Contains(this.SecondRefID) && !RealProducts.Contains(this.SecondRefID))
            {
                bGlobalDefine = true;
            }
        }

        /// <summary>
        /// Tests the keywords in this fixed order and returns the first one found. Each needs a
        /// following comma or space, so a keyword that ends the text is not found. Matching is
        /// case-sensitive except for MULTIPLIEDBY. Because of the trailing character, "MINU," and
        /// "MINU " cannot match inside "MINUS ", nor TIME inside TIMES. A null result sends the
        /// constructor down the single-reference path.
        /// </summary>
        private string GetOperator(string strExpress)
        {
            if (strExpress.Contains("PLUS,") || strExpress.Contains("PLUS "))
            {
                return "PLUS";
            }
            else if (strExpress.Contains("SUM,") || strExpress.Contains("SUM "))
            {
                return "SUM";
            }
            else if (strExpress.Contains("ADD,") || strExpress.Contains("ADD "))
            {
                return "ADD";
            }
            else if (strExpress.Contains("MINUS,") || strExpress.Contains("MINUS "))
            {
                return "MINUS";
            }
            else if (strExpress.Contains("MINU,") || strExpress.Contains("MINU "))
            {
                return "MINU";
            }
            else if (strExpress.Contains("DIFF,") || strExpress.Contains("DIFF "))
            {
                return "DIFF";
            }
            else if (strExpress.Contains("SUBT,") || strExpress.Contains("SUBT "))
            {
                return "SUBT";
            }
            else if (strExpress.Contains("TIMES,") || strExpress.Contains("TIMES "))
            {
                return "TIMES";
            }
            else if (strExpress.Contains("TIME,") || strExpress.Contains("TIME "))
            {
                return "TIME";
            }
            else if (strExpress.Contains("MULTIPLY,") || strExpress.Contains("MULTIPLY "))
            {
                return "MULTIPLY";
            }
            else if (strExpress.Contains("MULT,") || strExpress.Contains("MULT "))
            {
                return "MULT";
            }
            else if (strExpress.ToUpper().Contains("MULTIPLIEDBY,") || strExpress.ToUpper().Contains("MULTIPLIEDBY "))
            {
                return "MULTIPLIEDBY";
            }
            else if (strExpress.Contains("DIVIDE,") || strExpress.Contains("DIVIDE "))
            {
                return "DIVIDE";
            }
            else if (strExpress.Contains("DIVI,") || strExpress.Contains("DIVI "))
            {
                return "DIVI";
            }
            else if (strExpress.Contains("RATIO,") || strExpress.Contains("RATIO "))
            {
                return "RATIO";
            }
            else if (strExpress.Contains("RATI,") || strExpress.Contains("RATI "))
            {
                return "RATI";
            }
            else if (strExpress.Contains("OVER,") || strExpress.Contains("OVER "))
            {
                return "OVER";
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Tries four patterns in turn and uses the first that matches exactly once: COMP=a,b, then
        /// COMPONENT=a,b, then COMP=a, then COMPONENT=a. COMP\s*= cannot match COMPONENT=, since
        /// "=" must follow COMP. Two definitions of one form fail the exactly-once test, and when
        /// no form passes, the text is returned unchanged and the component fields stay as they
        /// were. "COMP=2 ,5" has a space before the comma, so only COMP=2 is taken.
        /// </summary>
        private string RemoveComponentDef(string strExpress, bool bFirst)
        {
            //COMP=A,B
            //COMPONENT=A,B
            Regex reg1 = new Regex(@"COMP\s*=\s*(\d+),\s*(\d+)", RegexOptions.IgnoreCase);
            MatchCollection cols = reg1.Matches(strExpress);
            Match match = null;
            if (cols.Count == 1)
            {
                match = cols[0];
                return setComponentData(match, strExpress, bFirst);
            }
            else
            {
                Regex reg2 = new Regex(@"COMPONENT\s*=\s*(\d+),\s*(\d+)", RegexOptions.IgnoreCase);
                cols = reg2.Matches(strExpress);
                if (cols.Count == 1)
                {
                    match = cols[0];
                    return setComponentData(match, strExpress, bFirst);
                }
                else
                {
                    //But comp may just have one
                    //COMP=1
                    //COMPONENT=1
                    Regex reg3 = new Regex(@"COMP\s*=\s*(\d+)", RegexOptions.IgnoreCase);
                    cols = reg3.Matches(strExpress);
                    if (cols.Count == 1)
                    {
                        match = cols[0];
                        return setComponentData(match, strExpress, bFirst).Trim();
                    }
                    else
                    {
                        Regex reg4 = new Regex(@"COMPONENT\s*=\s*(\d+)", RegexOptions.IgnoreCase);
                        cols = reg4.Matches(strExpress);
                        if (cols.Count == 1)
                        {
                            match = cols[0];
                            return setComponentData(match, strExpress, bFirst);
                        }
                        else
                        {
                            return strExpress;
                        }
                    }
                }
            }
        }

        private string setComponentData(Match match, string strExpress, bool bFirst)
        {
            if (bFirst)
            {
                // Groups.Count is the pattern's group count plus the whole match: 3 for the
                // two-number patterns and 2 for the single ones. In the single case the end equals
                // the start, so COMP=3 gives 3 to 3. A number longer than an int holds makes
                // int.Parse throw OverflowException.
                this.FirstRefCStartComp = int.Parse(match.Groups[1].Value);
                if (match.Groups.Count == 3)
                {
                    this.FirstRefCEndComp = int.Parse(match.Groups[2].Value);
                }
                else
                {
                    if (match.Groups.Count == 2)
                    {
                        this.FirstRefCEndComp = this.FirstRefCStartComp;
                    }
                }
            }
            else
            {
                this.SecondRefCStartComp = int.Parse(match.Groups[1].Value);
                if (match.Groups.Count == 3)
                {
                    this.SecondRefCEndComp = int.Parse(match.Groups[2].Value);
                }
                else
                {
                    if (match.Groups.Count == 2)
                    {
                        this.SecondRefCEndComp = this.SecondRefCStartComp;
                    }
                }
            }

            //This defination need to remove.
            //The strExpress can be "COMP=A, B" or "A, COMP=a,b"
            //If the found defination in in the middle of the strExpress, need to remove extra space or comma.
            int iStart = strExpress.IndexOf(match.Groups[0].Value);
            int iEnd = iStart + match.Groups[0].Value.Length;
            // One extra character after the match, the separator, goes with it unless the match
            // ends the text: "COMP=2,5 STREAM=S1 RATE" becomes "STREAM=S1 RATE".
            if (iEnd < strExpress.Length)
            {
                iEnd += 1;
            }
            return strExpress.Remove(iStart, iEnd - iStart);
        }
    }
}
