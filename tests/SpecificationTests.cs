/*
 * Checks how Specification reads a statement into a primary item, an optional operator and
 * reference, a value and tolerances. It also checks which SpecificationType is picked and how
 * SetGlobalProperty sets bGlobalSpec from lists of names. The constructor takes the statement,
 * then the block name and the block ID.
 */
using System.Collections.Generic;
using Xunit;

namespace Common.Tests
{
    public class SpecificationTests
    {
        [Fact]
        public void StreamSpecIsTypedStreamForBothKeywords()
        {
            // PrimaryName keeps the keyword as written while SpecType is STREAM. Without CHANGE,
            // bInactiveSpec is false.
            Specification spec = new Specification("STRM=S1 RATE(M) PLUS STRM=S2 RATE(M) VALUE=10", "FLASH", "F1");
            Assert.Equal(SpecificationType.STREAM, spec.SpecType);
            Assert.Equal(("STRM", "S1", "RATE(M)"), (spec.PrimaryName, spec.PrimaryID, spec.PrimaryPropertyName));
            Assert.Equal(Specification.OperatorType.plus, spec.Operator);
            Assert.Equal(("STRM", "S2", "RATE(M)"), (spec.ReferenceName, spec.ReferenceID, spec.ReferencePropertyName));
            Assert.Equal(10.0, spec.Value.Value);
            Assert.False(spec.bInactiveSpec);

            // The long keyword STREAM gives the same type, since both forms share the STR prefix
            // held by CStream.
            spec = new Specification("STREAM=S3 TEMP VALUE=100", "FLASH", "F1");
            Assert.Equal(SpecificationType.STREAM, spec.SpecType);
            Assert.Equal("S3", spec.PrimaryID);
        }

        /// <summary>
        /// Operators are read in either case and with a trailing comma. MULT maps to times, and
        /// both RATIO and its short form RATI map to divide.
        /// </summary>
        [Theory]
        [InlineData("PLUS", Specification.OperatorType.plus)]
        [InlineData("MINUS,", Specification.OperatorType.minus)]
        [InlineData("MULT", Specification.OperatorType.times)]
        [InlineData("RATIO", Specification.OperatorType.divide)]
        [InlineData("RATI", Specification.OperatorType.divide)]
        [InlineData("plus", Specification.OperatorType.plus)]
        public void EachOperatorFamilySplitsPrimaryFromReference(string strOperator, Specification.OperatorType type)
        {
            Specification spec = new Specification("STRM=S1 RATE(M) " + strOperator + " STRM=S2 RATE(M) VALUE=2", "FLASH", "F1");
            Assert.Equal(type, spec.Operator);
            Assert.Equal(("S1", "S2", 2.0), (spec.PrimaryID, spec.ReferenceID, spec.Value.Value));
        }

        [Fact]
        public void ChangePrefixValueAndTolerances()
        {
            // A leading CHANGE sets bInactiveSpec and is not taken as the primary. VALUE, ATOL and
            // RTOL are read from the comma list.
            Specification spec = new Specification("CHANGE STRM=S1 TEMP VALUE=100, ATOL=0.1, RTOL=0.01", "FLASH", "F1");
            Assert.True(spec.bInactiveSpec);
            Assert.Equal(("S1", "TEMP"), (spec.PrimaryID, spec.PrimaryPropertyName));
            Assert.Equal((100.0, 0.1, 0.01), (spec.Value.Value, spec.ATOL, spec.RTOL));
        }

        [Fact]
        public void PrimarySettingsAreCopiedToAnEmptyReference()
        {
            // With no operator or reference, the reference takes the primary's type, ID, property,
            // component range, phase and basis. VALU is read as the value keyword.
            Specification spec = new Specification("STRM=S1 COMP=2,4 PHASE=L DRY FRAC VALU=0.5", "FLASH", "F1");
            Assert.Equal((2, 4, "L", "DRY"), (spec.PrimaryStartComponent, spec.PrimaryEndComponent, spec.PrimaryPHASE, spec.PrimaryBasis));
            Assert.Equal(("STRM", "S1", "FRAC"), (spec.ReferenceName, spec.ReferenceID, spec.ReferencePropertyName));
            Assert.Equal((2, 4, "L", "DRY"), (spec.ReferenceStartComponent, spec.ReferenceEndComponent, spec.ReferencePHASE, spec.ReferenceBasis));
            Assert.Equal(0.5, spec.Value.Value);
        }

        [Fact]
        public void TrayGivesColumnInternalStreamAndABlockGivesUnitOperation()
        {
            // A TRAY item gives COLUMNINTERNALSTREAM, and the tray number ends up on the
            // reference.
            Specification spec = new Specification("COLUMN=T1 TRAY=3 TEMP VALUE=300", "COLUMN", "T1");
            Assert.Equal(SpecificationType.COLUMNINTERNALSTREAM, spec.SpecType);
            Assert.Equal(3, spec.ReferenceTrayNumber);

            // With no TYPE=ID item, the primary is built from the block name and ID, and the type
            // is UNITOPERATION.
            spec = new Specification("DUTY VALUE=5", "FLASH", "F1");
            Assert.Equal(SpecificationType.UNITOPERATION, spec.SpecType);
            Assert.Equal(("FLASH", "F1", "DUTY"), (spec.PrimaryName, spec.PrimaryID, spec.PrimaryPropertyName));
        }

        [Fact]
        public void SetGlobalPropertyLooksOutsideTheBlock()
        {
            List<string> listNone = new List<string>();
            List<string> listFeeds = new List<string> { "S1" };
            Specification spec = new Specification("STRM=S1 TEMP MINUS STRM=S9 TEMP VALUE=0", "FLASH", "F1");
            // Naming the reference S9 in the last list keeps the spec local. With S9 in no list it
            // becomes global.
            spec.SetGlobalProperty("F1", listFeeds, listNone, listNone, listNone, new List<string> { "S9" });
            Assert.False(spec.bGlobalSpec);
            spec.SetGlobalProperty("F1", listFeeds, listNone, listNone, listNone, listNone);
            Assert.True(spec.bGlobalSpec);

            spec = new Specification("STRM=S1 TEMP MINUS STRM=S9 TEMP VALUE=0", "FLASH", "F1");
            // The three-argument form uses its second list the same way.
            spec.SetGlobalProperty("F1", listFeeds, new List<string> { "S9" });
            Assert.False(spec.bGlobalSpec);
            spec.SetGlobalProperty("F1", listFeeds, listNone);
            Assert.True(spec.bGlobalSpec);

            // A REFF reference makes bGlobalSpec false in both forms, even when it was true
            // before.
            spec = new Specification("STRM=S1 TEMP MINUS REFF=R1 TEMP VALUE=0", "FLASH", "F1");
            spec.bGlobalSpec = true;
            spec.SetGlobalProperty("F1", listFeeds, listNone, listNone, listNone, listNone);
            Assert.False(spec.bGlobalSpec);
            spec.SetGlobalProperty("F1", listFeeds, listNone);
            Assert.False(spec.bGlobalSpec);

            // A CALC reference stays global even when C1 is named in the list that keeps stream
            // references local.
            spec = new Specification("STRM=S1 TEMP MINUS CALC=C1 R(1) VALUE=0", "FLASH", "F1");
            spec.SetGlobalProperty("F1", listFeeds, listNone, listNone, listNone, new List<string> { "C1" });
            Assert.True(spec.bGlobalSpec);
            spec = new Specification("STRM=S1 TEMP MINUS CALC=C1 R(1) VALUE=0", "FLASH", "F1");
            spec.SetGlobalProperty("F1", listFeeds, new List<string> { "C1" });
            Assert.True(spec.bGlobalSpec);
        }
    }
}
