/*
 * Checks how a DEFINE statement is split into a main property, up to two references and an
 * operator. It also covers how tray, phase, component range and DRY items are read, and how
 * SetGlobalProperty sets bGlobalDefine from lists of names. The constructor takes the statement,
 * then the block name and the block ID.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Common.Tests
{
    public class DEFINETests
    {
        [Fact]
        public void DefineReadsPropertyReferencesAndOperator()
        {
            // Each reference is TYPE=ID followed by a property, and the text before AS is the main
            // property.
            DEFINE define = new DEFINE("DUTY AS STRM=F1 RATE PLUS STRM=F2 RATE", "FLASH", "F1");
            Assert.Equal("DUTY", define.MainProperty);
            Assert.Equal(("STRM", "F1", "RATE"), (define.FirstRefType, define.FirstRefID, define.FirstRefProperty));
            Assert.Equal("PLUS", define.OperatorName);
            Assert.Equal(("STRM", "F2", "RATE"), (define.SecondRefType, define.SecondRefID, define.SecondRefProperty));
            Assert.False(define.bLinkToCalculator);

            // Operator words are stored in upper case, so multipliedby comes back as MULTIPLIEDBY.
            define = new DEFINE("DUTY AS STRM=F1 RATE multipliedby STRM=F2 RATE", "FLASH", "F1");
            Assert.Equal(("MULTIPLIEDBY", "F1", "F2"), (define.OperatorName, define.FirstRefID, define.SecondRefID));

            // When the second reference ID is spelled like the operator, both reference IDs are
            // expected to stay null while the operator is still PLUS.
            define = new DEFINE("DUTY AS STRM=F1 RATE PLUS STRM=PLUS RATE", "FLASH", "F1");
            Assert.Equal(("PLUS", null, null), (define.OperatorName, define.FirstRefID, define.SecondRefID));
        }

        [Fact]
        public void ReferenceItemsAreReadOut()
        {
            // The comma after TIMES is tolerated. COMP=1,3 gives start 1 and end 3, a single
            // COMP=2 gives 2 for both ends, and the trailing DRY sets bDryRate.
            DEFINE define = new DEFINE("XF AS COLUMN=T1 TRAY=3 PHASE=L COMP=1,3 XFRAC TIMES, STRM=F2 COMP=2 RATE DRY", "COLUMN", "T1");
            Assert.Equal("TIMES", define.OperatorName);
            Assert.Equal(("COLUMN", "T1", "XFRAC"), (define.FirstRefType, define.FirstRefID, define.FirstRefProperty));
            Assert.Equal((1, 3), (define.FirstRefCStartComp, define.FirstRefCEndComp));
            Assert.Equal((3, "L"), (define.TrayNumber, define.PHASE));
            Assert.Equal(("STRM", "F2", "RATE"), (define.SecondRefType, define.SecondRefID, define.SecondRefProperty));
            Assert.Equal((2, 2), (define.SecondRefCStartComp, define.SecondRefCEndComp));
            Assert.True(define.bDryRate);

            // COMPONENT is read the same way as COMP.
            define = new DEFINE("XF AS COLUMN=T1 COMPONENT=1,3 XFRAC", "COLUMN", "T1");
            Assert.Equal(("COLUMN", "T1", "XFRAC"), (define.FirstRefType, define.FirstRefID, define.FirstRefProperty));
            Assert.Equal((1, 3), (define.FirstRefCStartComp, define.FirstRefCEndComp));
        }

        [Fact]
        public void ConstantAndCalculatorReferences()
        {
            // A bare number is kept as the first reference's property, and the ID and second
            // reference type are left as empty strings rather than null.
            DEFINE define = new DEFINE("DUTY AS 20", "FLASH", "F1");
            Assert.Equal(("20", string.Empty, string.Empty), (define.FirstRefProperty, define.FirstRefID, define.SecondRefType));
            Assert.False(define.bLinkToCalculator);

            define = new DEFINE("DUTY AS CALC=C1 R(1)", "FLASH", "F1");
            Assert.Equal(("CALC", "C1", "R(1)"), (define.FirstRefType, define.FirstRefID, define.FirstRefProperty));
            Assert.True(define.bLinkToCalculator);
        }

        [Fact]
        public void GetValueAsDoubleThrowsOnText()
        {
            DEFINE define = new DEFINE { Value = "2.5" };
            Assert.Equal(2.5, define.GetValueAsDouble());
            define.Value = "TWO";
            // Assert.Throws matches the exact type, so non-numeric text must raise
            // System.Exception itself.
            Assert.Throws<Exception>(() => define.GetValueAsDouble());
        }

        [Fact]
        public void SetGlobalPropertyLooksOutsideTheBlock()
        {
            List<string> listNone = new List<string>();
            DEFINE define = new DEFINE("DUTY AS STRM=F1 RATE PLUS STRM=F2 RATE", "FLASH", "H1");
            // Naming F2 in the second list keeps the define local. With F2 in no list it becomes
            // global.
            define.SetGlobalProperty("H1", new List<string> { "F1" }, new List<string> { "F2" });
            Assert.False(define.bGlobalDefine);
            define.SetGlobalProperty("H1", new List<string> { "F1" }, listNone);
            Assert.True(define.bGlobalDefine);

            define = new DEFINE("DUTY AS 20", "FLASH", "H1");
            // A constant with empty lists is global.
            define.SetGlobalProperty("H1", listNone, listNone);
            Assert.True(define.bGlobalDefine);

            define = new DEFINE("DUTY AS STRM=F1 RATE", "FLASH", "H1");
            // A single reference that appears in the list stays local.
            define.SetGlobalProperty("H1", new List<string> { "F1" }, listNone);
            Assert.False(define.bGlobalDefine);

            define = new DEFINE("DUTY AS STRM=F1 RATE PLUS STRM=F2 RATE", "FLASH", "H1");
            // The five-list form behaves the same way with F2 in its third list.
            define.SetGlobalProperty("H1", listNone, listNone, new List<string> { "F2" }, listNone);
            Assert.False(define.bGlobalDefine);
            define.SetGlobalProperty("H1", listNone, listNone, listNone, listNone);
            Assert.True(define.bGlobalDefine);

            define = new DEFINE("DUTY AS STRM=F1 RATE DIVIDE CALC=C1 R(1)", "FLASH", "H1");
            // F1 is listed but the calculator C1 is not, and the define is global.
            define.SetGlobalProperty("H1", new List<string> { "F1" }, listNone, listNone, listNone);
            Assert.True(define.bGlobalDefine);
        }
    }
}
