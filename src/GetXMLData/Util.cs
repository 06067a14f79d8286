namespace GetXMLData
{
    public class Util
    {
        /// <summary>
        /// Makes a text safe inside an XML element.
        /// </summary>
        public static string convertSpecialCharacter(string s)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
        }
    }
}
