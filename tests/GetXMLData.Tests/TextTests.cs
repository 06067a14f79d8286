/*
 * Checks the amount-in-words text used in invoices and the XML escaping applied to every exported
 * value.
 */
using Xunit;

namespace GetXMLData.Tests
{
    public class TextTests
    {
        /// <summary>
        /// The cases cover the Vietnamese reading rules: "mốt" after twenty, "linh" for a zero tens
        /// digit, "không trăm" inside a group of thousands, and "nghìn tỷ" above a billion. A
        /// negative amount is read with a leading "Âm".
        /// </summary>
        [Theory]
        [InlineData(0, "Không đồng")]
        [InlineData(15, "Mười lăm đồng")]
        [InlineData(21, "Hai mươi mốt đồng")]
        [InlineData(105, "Một trăm linh năm đồng")]
        [InlineData(1005, "Một nghìn không trăm linh năm đồng")]
        [InlineData(110000, "Một trăm mười nghìn đồng")]
        [InlineData(1250000, "Một triệu hai trăm năm mươi nghìn đồng")]
        [InlineData(2000000000, "Hai tỷ đồng")]
        [InlineData(3000000000000, "Ba nghìn tỷ đồng")]
        [InlineData(-5000, "Âm năm nghìn đồng")]
        public void DocTienBangChuReadsVietnameseAmounts(long amount, string words)
        {
            Assert.Equal(words, new NumberToLeter().DocTienBangChu(amount, ""));
        }

        [Fact]
        public void ConvertSpecialCharacterEscapesXmlText()
        {
            Assert.Equal("a&amp;b&lt;c&gt;&quot;d&apos;", Util.convertSpecialCharacter("a&b<c>\"d'"));
        }
    }
}
