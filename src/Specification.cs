/*
 * Parses one specification expression into a primary side, an optional arithmetic operator, a
 * reference side, and a target value with tolerances. The constructor strips a CHANGE prefix and
 * finds the operator keyword with GetOperator. It splits the text around that keyword and sends
 * each side through ParsePropertyData, where RemoveComponentDef first pulls out any component
 * range, and the trailing VALUE/VALU part through ParseValueAndTol. SetSpecType then classifies
 * the spec from the primary side, and SetAutomaticallyTransferValue copies primary settings into
 * reference fields left unset. SetGlobalProperty is not called by the constructor; it sets
 * bGlobalSpec against supplied ID lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


namespace Common
{
    public class Specification
    {
        /// <summary>
        /// Phase and basis start as T and WET. When no reference property was parsed,
        /// SetAutomaticallyTransferValue treats a reference still holding these exact values as
        /// unset, so a reference written as PHASE=T still takes a primary phase of L.
        /// </summary>
        private string _PrimaryPHASE = "T";
        private string _PrimaryBasis = "WET";
        private string _ReferencePHASE = "T";
        private string _ReferenceBasis = "WET";

        /// <summary>
        /// Stays none until GetOperator runs in the parsing constructor; the parameterless
        /// constructor leaves it none.
        /// </summary>
        private OperatorType _operator = OperatorType.none;
        public Specification()
        { }

        /// <summary>
        /// Takes an expression of the form primary [operator reference] VALUE=..., plus a block
        /// name and ID that serve as the primary until a name=ID token replaces them. Example:
        /// STRM=F1,TEMP,MINUS,STRM=F2,TEMP,VALUE=5 gives primary text STRM=F1,TEMP, reference text
        /// STRM=F2,TEMP and value text VALUE=5. An expression with neither VALUE= nor VALU= leaves
        /// the search index at -1, and Substring then throws.
        /// </summary>
        public Specification(string SpecExpress, string BlockName, string ID)
        {
            this.P2SpecExpression = SpecExpress;
            PrimaryName = BlockName;
            PrimaryID = ID;

            // The prefix check is case-sensitive. Substring(7) drops CHANGE plus the one separator
            // character after it, and the spec is still parsed in full but flagged inactive.
            if (SpecExpress.StartsWith("CHANGE"))
            {
                SpecExpress = SpecExpress.Substring(7).Trim();
                this.bInactiveSpec = true;
            }
            OperatorName = GetOperator(SpecExpress);

            // The operator may be followed by a comma or a space, in any case; the comma form is
            // searched first so the split lands on the right occurrence.
            bool containsComma = SpecExpress.ToUpper().Contains(OperatorName + ",");
            int skipIndex = -1;
            if (!string.IsNullOrEmpty(OperatorName))
            {
                if (containsComma)
                    skipIndex = SpecExpress.ToUpper().IndexOf(OperatorName + ",");
                else
                    skipIndex = SpecExpress.ToUpper().IndexOf(OperatorName + " ");

                // Stops one character short of the keyword so the separator before it is dropped.
                // For the MINUS example skipIndex is 13, so the primary text is the first 12
                // characters, STRM=F1,TEMP. An operator at index 0 makes the length negative, and
                // Substring throws.
                string strPrimary = SpecExpress.Substring(0, skipIndex - 1);
                ParsePropertyData(strPrimary, true);

                // Skips the keyword and the one separator after it, so for MINUS found at 13 the
                // reference text starts at 13+1+5=19.
                string strRef = SpecExpress.Substring(skipIndex + 1 + OperatorName.Length);

                // The value marker is searched case-sensitively, unlike the operator, and VALU= is
                // only tried when VALUE= is absent.
                int valueIndex = strRef.IndexOf("VALUE=");
                if (valueIndex.Equals(-1))
                    valueIndex = strRef.IndexOf("VALU=");

                // Everything between the operator and the value marker describes the reference
                // side.
                string strRef2 = strRef.Substring(0, valueIndex).Trim();
                ParsePropertyData(strRef2, false);

                string strValue = strRef.Substring(valueIndex).Trim();
                ParseValueAndTol(strValue);
            }
            else
            {
                // Without an operator, the text before the value marker is the primary side alone;
                // SetAutomaticallyTransferValue later fills the reference from the primary.
                if (SpecExpress.Contains("VALUE"))
                    skipIndex = SpecExpress.IndexOf("VALUE=");
                else
                    skipIndex = SpecExpress.IndexOf("VALU=");

                // Again the one character before the marker is dropped as its separator, so
                // STRM=F1 TEMP VALUE=100 gives STRM=F1 TEMP.
                string strPrimary = SpecExpress.Substring(0, skipIndex - 1).Trim();
                ParsePropertyData(strPrimary, true);

                string strValue = SpecExpress.Substring(skipIndex).Trim();
                ParseValueAndTol(strValue);
            }

            // Must run after parsing because it reads PrimaryTrayNumber and the PrimaryName that a
            // name=ID token may have replaced.
            SetSpecType();

            // Runs last so it only fills reference fields that the parsed text left empty or at
            // their defaults.
            SetAutomaticallyTransferValue();
        }

        public string SpecID { get; set; }
        public string P2SpecExpression { get; set; }
        public SpecificationType SpecType { get; set;}
        public string PrimaryName { get; set; }
        public string PrimaryID { get; set; }
        public string PrimaryPropertyName { get; set; }
        /// <summary>
        /// Component range from COMP= or COMPONENT=. A value of 0 means none was given, and a
        /// single component sets start and end to the same number.
        /// </summary>
        public int PrimaryStartComponent { get; set; }
        public int PrimaryEndComponent { get; set; }
        public string PrimaryPHASE { get { return _PrimaryPHASE; } set { _PrimaryPHASE = value; } }
        public string PrimaryBasis { get { return _PrimaryBasis; } set { _PrimaryBasis = value; } }
        public int PrimaryTrayNumber { get; set; }
        public string PrimPropRefTemp { get; set; }
        

        public string OperatorName { get; set; }

        public string ReferenceName { get; set; }
        public string ReferenceID{ get; set; }
        public string ReferencePropertyName { get; set; }
        public int ReferenceStartComponent { get; set; }
        public int ReferenceEndComponent { get; set; }
        public string ReferencePHASE { get { return _ReferencePHASE; } set { _ReferencePHASE = value; } }
        public string ReferenceBasis { get { return _ReferenceBasis; } set { _ReferenceBasis = value; } }
        public int ReferenceTrayNumber { get; set; }
        public string RefPropRefTemp { get; set; }
        
        public DoubleValue Value { get; set; }
        public double ATOL { get; set; }
        public double RTOL { get; set; }
        /// <summary>
        /// Defaults to false and is changed only by SetGlobalProperty or direct assignment.
        /// </summary>
        public bool bGlobalSpec { get; set; }
        /// <summary>
        /// Set true by the constructor when the expression began with CHANGE.
        /// </summary>
        public bool bInactiveSpec { get; set; }

        public OperatorType Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        public enum OperatorType{plus, minus, times, divide, none}

        public string STCASPECTYPE { get; set; }
        public string STCASPECBASIS { get; set; }
        public string STCASPECUNIT { get; set; }
        public string STCASPECVALUE { get; set; }
        public string STCASPECFIRSTCOMP { get; set; }
        public string STCASPECLASTCOMP { get; set; }

        /// <summary>
        /// Returns the first operator keyword found, checked in the fixed order below, and as a
        /// side effect sets Operator to its arithmetic category. A keyword counts only when
        /// followed by a comma or space. Matching is case-insensitive on a substring anywhere in
        /// the text, so the earlier entry in the list wins when two keywords appear. When nothing
        /// matches, it returns an empty string and sets none.
        /// </summary>
        private string GetOperator(string strExpress)
        {
            string strOperator = string.Empty;
            if (strExpress.ToUpper().Contains("PLUS,") || strExpress.ToUpper().Contains("PLUS "))
            {
                strOperator = "PLUS";
            }
            else if (strExpress.ToUpper().Contains("SUM,") || strExpress.ToUpper().Contains("SUM "))
            {
                strOperator = "SUM";
            }
            else if (strExpress.ToUpper().Contains("ADD,") || strExpress.ToUpper().Contains("ADD "))
            {
                strOperator = "ADD";
            }
            else if (strExpress.ToUpper().Contains("MINUS,") || strExpress.ToUpper().Contains("MINUS "))
            {
                strOperator = "MINUS";
            }
            else if (strExpress.ToUpper().Contains("MINU,") || strExpress.ToUpper().Contains("MINU "))
            {
                strOperator = "MINU";
            }
            else if (strExpress.ToUpper().Contains("DIFF,") || strExpress.ToUpper().Contains("DIFF "))
            {
                strOperator = "DIFF";
            }
            else if (strExpress.ToUpper().Contains("SUBT,") || strExpress.ToUpper().Contains("SUBT "))
            {
                strOperator = "SUBT";
            }
            else if (strExpress.ToUpper().Contains("TIMES,") || strExpress.ToUpper().Contains("TIMES "))
            {
                strOperator = "TIMES";
            }
            else if (strExpress.ToUpper().Contains("TIME,") || strExpress.ToUpper().Contains("TIME "))
            {
                strOperator = "TIME";
            }
            else if (strExpress.ToUpper().Contains("MULTIPLY,") || strExpress.ToUpper().Contains("MULTIPLY "))
            {
                strOperator = "MULTIPLY";
            }
            else if (strExpress.ToUpper().Contains("MULT,") || strExpress.ToUpper().Contains("MULT "))
            {
                strOperator = "MULT";
            }
            else if (strExpress.ToUpper().Contains("DIVIDE,") || strExpress.ToUpper().Contains("DIVIDE "))
            {
                strOperator = "DIVIDE";
            }
            else if (strExpress.ToUpper().Contains("DIVI,") || strExpress.ToUpper().Contains("DIVI "))
            {
                strOperator = "DIVI";
            }
            else if ((strExpress.ToUpper().Contains("RATIO,") || strExpress.ToUpper().Contains("RATIO ")) && !strExpress.ToUpper().Contains("RRATIO"))
            {
                strOperator = "RATIO";
            }
            else if (strExpress.ToUpper().Contains("RATION,") || strExpress.ToUpper().Contains("RATION "))
            {
                strOperator = "RATION";
            }
            else if ((strExpress.ToUpper().Contains("RATI,") || strExpress.ToUpper().Contains("RATI ")) && !strExpress.ToUpper().Contains("RRATI,") && !strExpress.ToUpper().Contains("RRATI "))
            {
                strOperator = "RATI";
            }
            else if (strExpress.ToUpper().Contains("OVER,") || strExpress.ToUpper().Contains("OVER "))
            {
                strOperator = "OVER";
            }
            else
            {
                strOperator = string.Empty;
            }

            //Set Enum type
            if (strOperator.StartsWith("PLUS") || strOperator.StartsWith("SUM") || strOperator.StartsWith("ADD"))
                this.Operator = OperatorType.plus;
            else if (strOperator.StartsWith("MINU") || strOperator.StartsWith("DIFF") || strOperator.StartsWith("SUBT"))
                this.Operator = OperatorType.minus;
            else if (strOperator.StartsWith("TIME") || strOperator.StartsWith("MULT"))
                this.Operator = OperatorType.times;
            else if (strOperator.StartsWith("DIVI") || strOperator.StartsWith("RATI") || strOperator.StartsWith("OVER"))
                this.Operator = OperatorType.divide;
            else
                this.Operator = OperatorType.none;

            return strOperator;
        }

        /// <summary>
        /// Fills the reference from the primary. With no reference name, the reference takes the
        /// primary's name and ID. With no reference property, it takes the primary's property plus
        /// any component range, phase, basis and tray the reference still holds at its default.
        /// Example: STRM=F1 COMP=2,5 MOLEFRAC VALUE=0.1 leaves the reference as STRM/F1, MOLEFRAC,
        /// components 2 to 5.
        /// </summary>
        private void SetAutomaticallyTransferValue()
        {
            if (string.IsNullOrEmpty(ReferenceName))
            {
                if (!string.IsNullOrEmpty(PrimaryName))
                {
                    ReferenceName = PrimaryName;
                    ReferenceID = PrimaryID;
                }
            }

            if (string.IsNullOrEmpty(ReferencePropertyName))
            {
                if (!string.IsNullOrEmpty(PrimaryPropertyName))
                {
                    ReferencePropertyName = PrimaryPropertyName;

                    // Each copy happens only while the reference value is still zero, so a range
                    // parsed for the reference itself is kept.
                    if (PrimaryStartComponent > 0 && ReferenceStartComponent == 0)
                        ReferenceStartComponent = PrimaryStartComponent;

                    if (PrimaryEndComponent > 0 && ReferenceEndComponent == 0)
                        ReferenceEndComponent = PrimaryEndComponent;

                    if (_ReferencePHASE == "T" && _PrimaryPHASE != "T")
                        _ReferencePHASE = _PrimaryPHASE;

                    if (_ReferenceBasis == "WET" && _PrimaryBasis != "WET")
                        _ReferenceBasis = _PrimaryBasis;

                    if (PrimaryTrayNumber > 0 && ReferenceTrayNumber == 0)
                        ReferenceTrayNumber = PrimaryTrayNumber;
                }
            }
        }


        /// <summary>
        /// Decides whether the reference ID falls outside ID and the five supplied lists. With no
        /// reference name, or a reference sharing the primary's ID, bGlobalSpec is left unchanged.
        /// A reference name starting with REFF clears the flag, and one starting with CALC sets it.
        /// Otherwise the flag is set when the reference ID differs from ID and appears in none of
        /// the lists. It is never cleared on that path, so an earlier true value persists.
        /// </summary>
        public void SetGlobalProperty(string ID, List<string> Feeds, List<string> Products, List<string> SubBlocks, List<string> RealProducts, List<string> subProducts)
        {
            if (string.IsNullOrEmpty(this.ReferenceName))
                return;

            if (this.PrimaryID == this.ReferenceID)
                return;

            if (this.ReferenceName.ToUpper().Trim().StartsWith("REFF"))
            {
                this.bGlobalSpec = false;
                return;
            }
            if (this.ReferenceName.ToUpper().StartsWith("CALC"))
            {
                this.bGlobalSpec = true;
                return;
            }

            if (this.ReferenceID != ID)
            {
                if (!Feeds.Contains(this.ReferenceID) && !Products.Contains(this.ReferenceID)
                    && !SubBlocks.Contains(this.ReferenceID) && !RealProducts.Contains(this.ReferenceID)
                    && !subProducts.Contains(this.ReferenceID))
                    this.bGlobalSpec = true;
            }
        }

        /// <summary>
        /// Two-list variant: it skips the same-ID check, and a REFF reference only avoids being set
        /// rather than clearing the flag.
        /// </summary>
        public void SetGlobalProperty(string ID, List<string> Feeds, List<string> Products)
        {
            if (string.IsNullOrEmpty(this.ReferenceName))
                return;

            if (this.ReferenceName.ToUpper().StartsWith("CALC"))
            {
                this.bGlobalSpec = true;
                return;
            }

            if (this.ReferenceID != ID)
            {
                if (!Feeds.Contains(this.ReferenceID) && !Products.Contains(this.ReferenceID) && !this.ReferenceName.ToUpper().StartsWith("REFF"))
                    this.bGlobalSpec = true;
                
            }
        }

        /// <summary>
        /// Fills either the primary or the reference fields from one side's text. The component
        /// range is removed first so it never reaches the tokenizer. The rest is split on spaces or
        /// commas, and key=value tokens and bare words take different branches.
        /// </summary>
        private void ParsePropertyData(string strExpress, bool bPrimary)
        {
            if (string.IsNullOrEmpty(strExpress))
                return;

            // This check is case-sensitive, even though the component regexes ignore case.
            if (strExpress.Contains("COMP=") || strExpress.Contains("COMPONENT="))
            {
                strExpress = this.RemoveComponentDef(strExpress, bPrimary);
            }

            // A reference side made only of a component range, such as COMP=3, keeps the primary's
            // name and ID but its own component.
            if (string.IsNullOrEmpty(strExpress) && !bPrimary)
            {
                this.ReferenceName = this.PrimaryName;
                this.ReferenceID = this.PrimaryID;
                return;
            }

            string[] tokenArray = ParseUtilty.CutBySpaceOrComma(strExpress.Trim());
            string StrTmp = string.Empty;
            for (int j = 0; j < tokenArray.Length; ++j)
            {
                StrTmp = tokenArray[j].Trim();
                // Key=value tokens: PHASE, TRAY, ID= and REFT are recognised by prefix, and any
                // other key is taken as a name with its ID.
                if (StrTmp.Contains("="))
                {
                    // PHASE property in spec form (PHASE= T/ PHASE=L / PHASE=V)
                    string[] tmpArray = ParseUtilty.CutByEqual(StrTmp);
                    if (StrTmp.ToUpper().StartsWith("PHASE"))
                    {
                        if (bPrimary)
                            _PrimaryPHASE = tmpArray[1].Trim();
                        else
                            _ReferencePHASE = tmpArray[1].Trim();
                    }
                    else if (StrTmp.ToUpper().StartsWith("TRAY"))
                    {
                        // int.Parse throws on a non-integer tray. A primary tray above 0 makes
                        // SetSpecType pick COLUMNINTERNALSTREAM.
                        if (bPrimary)
                            PrimaryTrayNumber = int.Parse(tmpArray[1].Trim());
                        else
                            ReferenceTrayNumber = int.Parse(tmpArray[1].Trim());
                    }
                    else if (StrTmp.ToUpper().StartsWith("ID="))
                    {
                        // SpecID is shared by both sides, so an ID= on either side sets it, and
                        // the reference side, parsed later, wins.
                        SpecID = tmpArray[1].Trim();
                    }
                    else if (StrTmp.ToUpper().Trim().StartsWith("REFT"))
                    {
                        if (bPrimary)
                            PrimPropRefTemp = ParseUtilty.GetStringValue(StrTmp);
                        else
                            RefPropRefTemp = ParseUtilty.GetStringValue(StrTmp);
                    }
                    else
                    {
                        // For example, STRM=F2 sets the name to STRM and the ID to F2. On the
                        // primary side this replaces the block name and ID given to the
                        // constructor.
                        if (bPrimary)
                        {
                            PrimaryName = tmpArray[0].Trim();
                            PrimaryID = tmpArray[1].Trim();
                        }
                        else 
                        {
                            ReferenceName = tmpArray[0].Trim();
                            ReferenceID = tmpArray[1].Trim();
                        }
                    }
                }
                else
                {
                    // Bare words are matched case-sensitively. WET and TOTAL match the defaults
                    // and change nothing, DRY changes the basis, and other words are REFF- or
                    // REFT-prefixed names or else the property name.
                    switch (StrTmp)
                    {
                        case "WET":
                            break;
                            
                        // A basis still at WET becomes DRY.
                        case "DRY":
                            {
                                if (bPrimary)
                                {
                                    if (_PrimaryBasis == "WET")
                                        _PrimaryBasis = "DRY";
                                    else
                                        _PrimaryBasis.Replace("WET", "DRY");
                                }
                                else
                                {
                                    if (_ReferenceBasis == "WET")
                                        _ReferenceBasis = "DRY";
                                    else
                                        _ReferenceBasis.Replace("WET", "DRY");
                                }
                            }
                            break;
                       
                        case "TOTAL":
                            break;
                        default:
                            {
                                // A REFF word names the reference only on the reference side. On
                                // the primary side, break leaves the switch and the word is
                                // dropped.
                                if (StrTmp.StartsWith("REFF"))
                                {
                                    if (bPrimary)
                                        break;
                                    else
                                        this.ReferenceName = StrTmp;
                                }
                                else if (StrTmp.ToUpper().Trim().StartsWith("REFT"))
                                {
                                    if (bPrimary)
                                        PrimPropRefTemp = StrTmp;
                                    else
                                        RefPropRefTemp = StrTmp;
                                }
                                else
                                {
                                    // Each plain word overwrites the previous one, so the last
                                    // plain word on a side becomes its property name.
                                    if (bPrimary)
                                        this.PrimaryPropertyName = StrTmp;
                                    else
                                        this.ReferencePropertyName = StrTmp;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads comma-separated VALUE/VALU, ATOL and RTOL entries, matched case-insensitively by
        /// prefix; other entries are ignored. A number that fails double.TryParse leaves its field
        /// as it was, so Value stays null and the tolerances stay 0 if never parsed.
        /// </summary>
        private void ParseValueAndTol(string strExpress)
        {
            if (string.IsNullOrEmpty(strExpress))
                return;

            string[] tokenArray = ParseUtilty.CutByComma(strExpress);
            if (tokenArray.Length == 0)
                return;

            for (int j = 0; j < tokenArray.Length; ++j)
            {
                string strTmp = tokenArray[j].Trim();
                // Takes the text after the first '='. A token without '=' gives IndexOf -1, so the
                // whole token is kept and will not parse as a number.
                string strValue = strTmp.Substring(strTmp.IndexOf("=") + 1);
                // Value of spec 
                if (strTmp.ToUpper().StartsWith("VALU"))
                {
                    double value = 0.0;
                    // The value gets an empty unit string; no unit is read from the expression.
                    if (double.TryParse(strValue, out value))
                        this.Value = new DoubleValue("" ,value);
                }
                else if (strTmp.ToUpper().StartsWith("ATOL"))
                {
                    double value = 0.0;
                    if (double.TryParse(strValue, out value))
                        this.ATOL = value;
                }
                else if (strTmp.ToUpper().StartsWith("RTOL"))
                {
                    double value = 0.0;
                    if (double.TryParse(strValue, out value))
                        this.RTOL= value;
                }
            }
        }

        /// <summary>
        /// Tries the ranged forms COMP=a,b and COMPONENT=a,b before the single forms, so COMP=2,5
        /// yields 2 to 5 rather than 2 alone. A pattern is used only when it matches exactly once.
        /// Zero or several matches fall through to the next pattern, and if none is used the text
        /// is returned unchanged.
        /// </summary>
        private string RemoveComponentDef(string strExpress, bool bPrimary)
        {
           Regex regex1 = new Regex(@"COMP\s*=\s*(\d+),\s*(\d+)", 
               RegexOptions.IgnoreCase);
           MatchCollection matches = regex1.Matches(strExpress);
           Match match = null;
           if (matches.Count == 1)
           {
               match = matches[0];
               return setComponentData(match, strExpress, bPrimary);
           }

           Regex regex2 = new Regex(@"COMPONENT\s*=\s*(\d+),\s*(\d+)",
               RegexOptions.IgnoreCase);
           matches = regex2.Matches(strExpress);
           if (matches.Count == 1)
           {
               match = matches[0];
               return setComponentData(match, strExpress, bPrimary);
           }

           Regex regex3 = new Regex(@"COMP\s*=\s*(\d+)",
               RegexOptions.IgnoreCase);
           matches = regex3.Matches(strExpress);
           if (matches.Count == 1)
           {
               match = matches[0];
               return setComponentData(match, strExpress, bPrimary).Trim();
           }

           Regex regex4 = new Regex(@"COMPONENT\s*=\s*(\d+)",
               RegexOptions.IgnoreCase);
           matches = regex4.Matches(strExpress);
           if (matches.Count == 1)
           {
               match = matches[0];
               return setComponentData(match, strExpress, bPrimary);
           }
           
           return strExpress;
        }

        /// <summary>
        /// Groups.Count counts the whole match plus the capture groups, so it is 3 for the ranged
        /// patterns and 2 for the single ones. For the single forms, end is set equal to start,
        /// e.g. COMP=4 gives 4 to 4.
        /// </summary>
        private string setComponentData(Match match, string strExpress, bool bPrimary)
        {
            if (bPrimary)
            {
                PrimaryStartComponent = int.Parse(match.Groups[1].Value);
                if (match.Groups.Count == 3)
                    PrimaryEndComponent = int.Parse(match.Groups[2].Value);
                else if (match.Groups.Count == 2)
                    PrimaryEndComponent = PrimaryStartComponent;
            }
            else
            {
                ReferenceStartComponent = int.Parse(match.Groups[1].Value);
                if (match.Groups.Count == 3)
                    ReferenceEndComponent = int.Parse(match.Groups[2].Value);
                else if (match.Groups.Count == 2)
                    ReferenceEndComponent = ReferenceStartComponent;
            }

            // Remove value after parse
            int iStart = strExpress.IndexOf(match.Groups[0].Value);
            // Also removes the one character after the match, when there is one, to take its
            // separator, so STRM=F1 COMP=2,5 MOLEFRAC becomes STRM=F1 MOLEFRAC. IndexOf finds the
            // first occurrence of the matched text.
            int iEnd = iStart + match.Groups[0].Value.Length;
            if (iEnd < strExpress.Length)
                iEnd = iEnd + 1;

            return strExpress.Remove(iStart, (iEnd - iStart));
        }

        /// <summary>
        /// Classifies by the primary side only. A tray number above 0 wins over the name; otherwise
        /// a name beginning with CStream.STREAM marks a stream, and anything else is a unit
        /// operation.
        /// </summary>
        private void SetSpecType()
        {

            if (this.PrimaryTrayNumber > 0)
                this.SpecType = SpecificationType.COLUMNINTERNALSTREAM;

            else if (this.PrimaryName.StartsWith(CStream.STREAM))
                this.SpecType = SpecificationType.STREAM;

            else
                this.SpecType = SpecificationType.UNITOPERATION;

        }
    }

    /// <summary>
    /// Named string value. Clone, like the other Clone methods here, copies each member into a new
    /// instance; the members are strings and numbers, so the copy shares no mutable state with the
    /// original.
    /// </summary>
    public class StringValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public StringValue Clone()
        {
            return new StringValue { Name = this.Name, Value = this.Value };
        }
    }

    public class IntValue
    {
        public string Name { get; set; }
        public int Value { get; set; }
        public IntValue Clone()
        {
            return new IntValue { Name = this.Name, Value = this.Value };
        }
    }

    public class UnitValue
    {
        public UnitValue()
        { }

        /// <summary>
        /// Leaves Name null; only the property setter or Clone fills it.
        /// </summary>
        public UnitValue(string unit, double val)
        {
            this.Unit = unit; Value = val;
        }
        public string Name { get; set; }
        public double Value { get; set; }
        public string Unit { get; set; }
        public UnitValue Clone()
        {
            return new UnitValue { Name = this.Name, Value = this.Value, Unit = this.Unit};
        }
    }

    public class TypeUnitValue
    {
        public TypeUnitValue()
        { }

        public TypeUnitValue(string unit, string type, double val)
        {
            this.Unit = unit; Value = val; this.Type = type;
        }
        public string Name { get; set; }
        public string Type { get; set; }
        public double Value { get; set; }
        public string Unit { get; set; }
        public TypeUnitValue Clone()
        {
            return new TypeUnitValue { Name = this.Name, Value = this.Value, Unit = this.Unit, Type = this.Type };
        }
    }

    /// <summary>
    /// One unit shared by an array of numbers; Values is null until assigned.
    /// </summary>
    public class DoubleValues
    {
        public string Unit { get; set; }
        public double[] Values { get; set; }
    }

    public class DoubleValue
    {
        public DoubleValue()
        { }
        /// <summary>
        /// Specification uses this with an empty unit for the parsed spec value.
        /// </summary>
        public DoubleValue(string unit, double val)
        {
            this.Unit = unit; Value = val;
        }
        public string Unit { get; set; }
        public double Value { get; set; }
        public DoubleValue Clone()
        {
            return new DoubleValue { Value = this.Value, Unit = this.Unit};
        }
    }

    
    public class TwoUnitsDoubleValue
    {
        public TwoUnitsDoubleValue()
        { }
        public TwoUnitsDoubleValue(string unit1, string unit2, double val)
        {
            FirstUnit = unit1; SecondUnit = unit2; Value = val;
        }
        public string FirstUnit { get; set; }
        public string SecondUnit { get; set; }
        public double Value { get; set; }
        public TwoUnitsDoubleValue Clone()
        {
            return new TwoUnitsDoubleValue { FirstUnit = this.FirstUnit, SecondUnit = this.SecondUnit, Value = this.Value };
        }
    }

    /// <summary>
    /// A qualifier plus a value kept as text and converted on demand.
    /// </summary>
    public class QualifierValue
    {
        public QualifierValue()
        { }
        public QualifierValue(string qual, string val)
        {
            Qualifier = qual; Value = val;
        }
        public string Qualifier { get; set; }
        public string Value { get; set; }
        public QualifierValue Clone()
        {
            return new QualifierValue { Qualifier = this.Qualifier, Value = this.Value };
        }
        /// <summary>
        /// Throws a plain System.Exception when Value is null or not a number under double.TryParse
        /// rules, rather than returning a default.
        /// </summary>
        public double GetValueAsDouble()
        {
            double ret;
            if (double.TryParse(Value, out ret))
                return ret;
            else
                throw new System.Exception("Failed ot parse Value of " + Value + " to double");
        }
        /// <summary>
        /// Same rule for integers, so a decimal text such as 2.5 also throws.
        /// </summary>
        public int GetValueAsInt()
        {
            int ret;
            if (int.TryParse(Value, out ret))
                return ret;
            else
                throw new System.Exception("Failed ot parse Value of " + Value + " to integer");
        }
    }

    public class PETROLEUM
    {
        public int  nIndex { get; set; }
        public string Name { get; set; }
	    public double MW { get; set; }
	    public DoubleValue StdLiqDensity { get; set; }
	    public DoubleValue NBP { get; set; }
    }

    /// <summary>
    /// A start and end kept as text with a qualifier; each accessor parses on demand and throws on
    /// bad text.
    /// </summary>
    public class RangeValue
    {
        public RangeValue() { }

        public RangeValue(string qual, string start, string end)
        {
            Qualifier = qual; StartValue = start; EndValue = end;
        }

        public string Name { get; set; }
        public string StartValue { get; set; }
        public string EndValue { get; set; }
        public string Qualifier { get; set; }
        /// <summary>
        /// Reading this property throws when Qualifier is not an integer.
        /// </summary>
        public int QualifierToInt { get { return GetQualifierAsInt(); } }

        /// <summary>
        /// TryParse writes straight into the ref arguments. Start is parsed first and end only if
        /// start succeeded. On an end failure, the caller's start already holds the parsed number
        /// when the exception is thrown; on a start failure, start becomes 0 and end is untouched.
        /// </summary>
        public void GetValueAsDouble(ref double start, ref double end)
        {
            if (!double.TryParse(StartValue, out start) || !double.TryParse(EndValue, out end) )
                throw new System.Exception("Failed ot parse Value of " + StartValue + "or" + EndValue + " to double");
        }

        public void GetValueAsInt(ref int start, ref int end)
        {
            if (!int.TryParse(StartValue, out start) || !int.TryParse(EndValue, out end))
                throw new System.Exception("Failed ot parse Value of " + StartValue + "or" + EndValue + " to integer");
        }

        private int GetQualifierAsInt()
        {
            int ret;
            if (int.TryParse(Qualifier, out ret))
                return ret;
            else
                throw new System.Exception("Failed ot parse Value of " + Qualifier + " to integer");
        }
    }
}
