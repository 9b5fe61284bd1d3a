/*
 * Checks the splitting and value-reading helpers on keyword text. This covers separators, the head
 * and rest of a line, name(qualifier)=value forms, slash-separated tables, property lists, and
 * flow basis and unit. It also checks the change notifications raised by Report's reset methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// ParseUtilty and Report, the classes of ParseUtilty.cs.
    /// </summary>
    public class ParseUtiltyTests
    {
        [Fact]
        public void KeywordLinesAreSplit()
        {
            // Commas inside parentheses do not split. Pieces are trimmed, and the empty piece
            // after a trailing comma is dropped.
            Assert.Equal(new[] { "RATE(WT,KG/H)", "TEMP" }, ParseUtilty.CutByComma("RATE(WT,KG/H), TEMP,"));
            Assert.Equal(new[] { "1,2", "3,4" }, ParseUtilty.CutBySlash("1,2 / 3,4"));
            // Runs of spaces give no empty pieces.
            Assert.Equal(new[] { "A", "B" }, ParseUtilty.CutBySpace("A  B"));
            Assert.Equal(new[] { "TEMP", "100" }, ParseUtilty.CutByEqual("TEMP = 100"));
            Assert.Equal(new[] { "A", "B", "C" }, ParseUtilty.CutBySpaceOrComma("A B, C"));
            // Without ref, RemoveHead returns the text after the first separator, and GetHead
            // returns the text before it.
            Assert.Equal("String1,String2", ParseUtilty.RemoveHead("TS=String1,String2", '='));
            Assert.Equal("TS", ParseUtilty.GetHead("TS=String1", '='));
            Assert.Equal(7, ParseUtilty.GetSlashLength("1,2/3,4,5", 2));
            Assert.Equal("L", ParseUtilty.GetStringValue("PHASE = L"));
            Assert.Equal("WT,KG/H", ParseUtilty.GetParentheses("RATE(WT,KG/H)"));
            Assert.Equal(new[] { "P10", "P760" }, ParseUtilty.GetPairStringInBracket("TBP(P10,P760)"));
            // Without a bracket, GetPairStringInBracket gives two empty strings while
            // GetStringsInBracket gives null.
            Assert.Equal(new[] { string.Empty, string.Empty }, ParseUtilty.GetPairStringInBracket("TBP"));
            Assert.Equal(new[] { "A", "B" }, ParseUtilty.GetStringsInBracket("X(A,B)"));
            Assert.Null(ParseUtilty.GetStringsInBracket("X"));
        }

        [Fact]
        public void RemoveHeadTakesHeadsUntilTheLineIsEmpty()
        {
            List<string> listHeads = new List<string>();
            string strLine = "A B\tC";
            // The count limit ends the loop even if the line never empties.
            while (strLine != string.Empty && listHeads.Count < 5)
            {
                // Each call returns the first item and leaves the rest in strLine. A tab separates
                // like the space passed in.
                listHeads.Add(ParseUtilty.RemoveHead(ref strLine, ' '));
            }
            Assert.Equal(new[] { "A", "B", "C" }, listHeads);

            strLine = "X,Y";
            Assert.Equal("X", ParseUtilty.RemoveHead(ref strLine, ','));
            Assert.Equal("Y", ParseUtilty.RemoveHead(ref strLine, ','));
            // Taking the last item leaves strLine empty, which ends such loops.
            Assert.Equal(string.Empty, strLine);
        }

        [Fact]
        public void KeywordValuesAreRead()
        {
            DoubleValue dv = new DoubleValue();
            // The name is returned, and the value and bracketed unit go into dv. Text without =
            // returns null.
            Assert.Equal("TEMP", ParseUtilty.GetDoubleValue("TEMP(F)=100", ref dv));
            Assert.Equal(100.0, dv.Value);
            Assert.Equal("F", dv.Unit);
            Assert.Null(ParseUtilty.GetDoubleValue("TEMP", ref dv));

            // Two bracket items are read as type then unit. One item is only the unit, leaving
            // Type null. Empty brackets still give the name and value.
            TypeUnitValue tuv = ParseUtilty.GetTypeUnitValue("RATE(WT,KG/H)=50");
            Assert.Equal(("RATE", "WT", "KG/H", 50.0), (tuv.Name, tuv.Type, tuv.Unit, tuv.Value));
            tuv = ParseUtilty.GetTypeUnitValue("RATE(KG/H)=5");
            Assert.Equal((null, "KG/H"), (tuv.Type, tuv.Unit));
            tuv = ParseUtilty.GetTypeUnitValue("RATE()=5");
            Assert.Equal(("RATE", 5.0), (tuv.Name, tuv.Value));
            Assert.Null(ParseUtilty.GetTypeUnitValue("RATE", ref tuv));

            QualifierValue qv = new QualifierValue();
            Assert.Equal("SPGR", ParseUtilty.GetQualifierValue("SPGR(60)=0.8", ref qv));
            Assert.Equal("60", qv.Qualifier);
            Assert.Equal(0.8, qv.GetValueAsDouble());
            // A space may stand in place of =, so "NC 12" reads 12.
            Assert.Equal(12, ParseUtilty.GetQualifierValue("NC 12").GetValueAsInt());
            // A leading space gives the name X with an empty value.
            Assert.Equal("X", ParseUtilty.GetQualifierValue(" X", ref qv));
            Assert.Equal(string.Empty, qv.Value);

            TwoUnitsDoubleValue tudv = new TwoUnitsDoubleValue();
            Assert.Equal("CP", ParseUtilty.GetTwoUnitsDoubleValue("CP(KJ,KG)=2.5", ref tudv));
            Assert.Equal(("KJ", "KG", 2.5), (tudv.FirstUnit, tudv.SecondUnit, tudv.Value));
            tudv = new TwoUnitsDoubleValue();
            // With one unit, SecondUnit stays null. Without =, the call returns null.
            Assert.Equal("CP", ParseUtilty.GetTwoUnitsDoubleValue("CP(KJ)=2.5", ref tudv));
            Assert.Equal(("KJ", null), (tudv.FirstUnit, tudv.SecondUnit));
            Assert.Null(ParseUtilty.GetTwoUnitsDoubleValue("CP(KJ,KG)", ref tudv));

            RangeValue rv = new RangeValue();
            // The qualifier 3 converts to int, and 10,20 becomes the start and end, readable as
            // double or as int.
            Assert.Equal("CUT", ParseUtilty.GetRangeValue("CUT(3)=10,20", ref rv));
            Assert.Equal(3, rv.QualifierToInt);
            double dStart = 0, dEnd = 0;
            rv.GetValueAsDouble(ref dStart, ref dEnd);
            Assert.Equal((10.0, 20.0), (dStart, dEnd));
            int nStart = 0, nEnd = 0;
            rv.GetValueAsInt(ref nStart, ref nEnd);
            Assert.Equal((10, 20), (nStart, nEnd));
            rv = new RangeValue();
            // An empty value after = still returns the name and leaves StartValue null.
            Assert.Equal("CUT", ParseUtilty.GetRangeValue("CUT(3)=", ref rv));
            Assert.Equal(("3", null), (rv.Qualifier, rv.StartValue));
            Assert.Null(ParseUtilty.GetRangeValue("CUT(3)", ref rv));
        }

        [Fact]
        public void ValuesThatDoNotParseThrow()
        {
            // Each failed conversion must throw System.Exception itself: a word as double, 1.5 as
            // int, a letter qualifier as int, and X as a range end.
            Assert.Throws<Exception>(() => ParseUtilty.GetQualifierValue("SPGR(60)=HEAVY").GetValueAsDouble());
            Assert.Throws<Exception>(() => new QualifierValue("", "1.5").GetValueAsInt());
            RangeValue rv = ParseUtilty.GetRangeValue("CUT(A)=10,X");
            Assert.Throws<Exception>(() => rv.QualifierToInt);
            double dStart = 0, dEnd = 0;
            Assert.Throws<Exception>(() => rv.GetValueAsDouble(ref dStart, ref dEnd));
            int nStart = 0, nEnd = 0;
            Assert.Throws<Exception>(() => rv.GetValueAsInt(ref nStart, ref nEnd));
        }

        [Fact]
        public void TablesAreRead()
        {
            // Each slash piece is a key,value pair, and a piece with a non-numeric key such as
            // X,30 is skipped.
            Dictionary<double, double> dicTable = ParseUtilty.GetTableValues("1.5,10/2,20/X,30");
            Assert.Equal(new[] { 1.5, 2.0 }, dicTable.Keys);
            Assert.Equal(new[] { 10.0, 20.0 }, dicTable.Values);
            // With no readable pair the result is null, not an empty dictionary.
            Assert.Null(ParseUtilty.GetTableValues("A,B"));
            // Empty pieces and single-item pieces are skipped, so "1,10//2/3,30/" keeps keys 1 and
            // 3.
            Assert.Equal(new[] { 1.0, 3.0 }, ParseUtilty.GetTableValues("1,10//2/3,30/").Keys);
            // These readers take a name, an optional bracket and a table after a space. Unreadable
            // pairs give an empty dictionary.
            Assert.Empty(ParseUtilty.GetIntDoubleDic("TBP A,B"));
            Assert.Empty(ParseUtilty.GetDoubleValueDic("TBP(F) A,B"));
            Assert.Empty(ParseUtilty.GetTypeUniteDic("TBP(F,LV) A,B"));

            // The key 1.5 is stored under 1.
            Dictionary<int, double> dicInt = ParseUtilty.GetIntDoubleDic("TBP 1.5,10/2,20");
            Assert.Equal(new[] { 1, 2 }, dicInt.Keys);

            // The bracketed unit is given to every entry.
            Dictionary<int, DoubleValue> dicValue = ParseUtilty.GetDoubleValueDic("TBP(F) 1,100/2,200");
            Assert.Equal(("F", 200.0), (dicValue[2].Unit, dicValue[2].Value));

            // Here the first bracket item is the unit and the second the type, the reverse of
            // GetTypeUnitValue. A single item becomes the type, with Unit left empty.
            Dictionary<int, TypeUnitValue> dicTypeUnit = ParseUtilty.GetTypeUniteDic("TBP(F,LV) 1,100");
            Assert.Equal(("LV", "F", 100.0), (dicTypeUnit[1].Type, dicTypeUnit[1].Unit, dicTypeUnit[1].Value));
            dicTypeUnit = ParseUtilty.GetTypeUniteDic("TBP(LV) 1,100");
            Assert.Equal(("LV", string.Empty), (dicTypeUnit[1].Type, dicTypeUnit[1].Unit));
        }

        [Fact]
        public void PropertyListSplitsANameThatIsTheTailOfAnother()
        {
            // XC5+ ends with C5+, so C5+ must not be cut out of it. Pairs follow the text order
            // and keep the whole name=value text.
            List<PropertyPair> listPairs = ParseUtilty.GetPropertySplit(new List<string> { "C5+", "XC5+", "CHP" }, "XC5+=1.5, C5+=2.5, CHP=3");
            Assert.Equal(new[] { "XC5+", "C5+", "CHP" }, listPairs.Select(p => p.Name));
            Assert.Equal(new[] { "XC5+=1.5", "C5+=2.5", "CHP=3" }, listPairs.Select(p => p.Content));

            // Text matching only CHP gives one pair, although CHP-BM is also listed.
            listPairs = ParseUtilty.GetPropertySplit(new List<string> { "CHP", "CHP-BM" }, "CHP");
            Assert.Equal(("CHP", "CHP"), (listPairs.Single().Name, listPairs.Single().Content));
        }

        [Fact]
        public void FlowbasisAndUnitComeFromTheBracket()
        {
            string strBasis = string.Empty, strUnit = string.Empty;
            double dRef = 0;
            // W is widened to WT, and dRef stays 0.
            ParseUtilty.GetFlowbasisAndUnit("RATE(W,KG/H)", ref strBasis, ref strUnit, ref dRef);
            Assert.Equal(("WT", "KG/H", 0.0), (strBasis, strUnit, dRef));
            // Items not given leave the earlier outputs alone, so the unit is still KG/H. VOL
            // becomes V, and IP sets -10.
            ParseUtilty.GetFlowbasisAndUnit("RATE(VOL,P760,IP)", ref strBasis, ref strUnit, ref dRef);
            Assert.Equal(("V", "KG/H", -10.0), (strBasis, strUnit, dRef));
            // lv is kept as written, and EP sets -100.
            ParseUtilty.GetFlowbasisAndUnit("RATE(lv,EP)", ref strBasis, ref strUnit, ref dRef);
            Assert.Equal(("lv", -100.0), (strBasis, dRef));
            // A plain number in the bracket goes to dRef.
            ParseUtilty.GetFlowbasisAndUnit("TEMP(60)", ref strBasis, ref strUnit, ref dRef);
            Assert.Equal(60.0, dRef);
            // Without a bracket, or with an unclosed or empty one, nothing changes and nothing
            // throws.
            ParseUtilty.GetFlowbasisAndUnit("TEMP", ref strBasis, ref strUnit, ref dRef);
            Assert.Equal(("lv", "KG/H", 60.0), (strBasis, strUnit, dRef));
            ParseUtilty.GetFlowbasisAndUnit("RATE(W", ref strBasis, ref strUnit, ref dRef);
            ParseUtilty.GetFlowbasisAndUnit("RATE()", ref strBasis, ref strUnit, ref dRef);
            Assert.Equal(("lv", "KG/H", 60.0), (strBasis, strUnit, dRef));
        }

        [Fact]
        public void EachReportResetRaisesItsThreeCounts()
        {
            // Each reset raises PropertyChanged for the object, stream and equipment counts, in
            // that order.
            Report report = new Report();
            List<string> listNames = new List<string>();
            report.PropertyChanged += (sender, e) => listNames.Add(e.PropertyName);
            report.ResetP2();
            Assert.Equal(new[] { "P2ObjectCount", "P2StreamCount", "P2EquipmentCount" }, listNames);
            listNames.Clear();
            report.ResetHYSYS();
            Assert.Equal(new[] { "HYSYSObjectCount", "HYSYSStreamCount", "HYSYSEquipmentCount" }, listNames);
        }
    }
}
