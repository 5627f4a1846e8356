/*
 * Holds a text with an integer color code; formatting it as a string yields only the text.
 */
namespace BraveRex.Reporting
{
   public  class ColoredString
    {
        public ColoredString()
        {
            Color = 0;
        }
        /// <summary>
        /// Color keeps its default of 0, as in the parameterless constructor.
        /// </summary>
        public ColoredString(string text)
        {
            Text = text;
        }
        public ColoredString(string text,int color)
        {
            Text = text;
            Color = color;
        }
        public int Color {get;set;}
        public string Text {get;set;}
        public override string ToString()
        {
            return Text;
        }
    }
}
