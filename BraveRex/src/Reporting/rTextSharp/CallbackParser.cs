/*
 * Routes each parsed HTML node to an output handler of the partial CallbackParser class. Text
 * nodes are cleaned of CDATA markers and written as a string. Other nodes are chosen by tag code.
 * For body, div and span, and for some tr rows, the legacy bgcolor attribute is then mapped to the
 * CSS background-color property. The tr case reads the shared currentTable state but calls no
 * handler of its own.
 */
using System;
using System.Windows;

using Winista.Text.HtmlParser;
using Winista.Css;

using BraveRex.Common;

namespace BraveRex.Reporting.rTextSharp {
    public partial class CallbackParser {

        public void ComeElement2(HTMLElement node)
        {
            if (node is Winista.Text.HtmlParser.TextNode) {
                //Take DOM string and deal with idiosynchrasies of HtmlParser.Net as well
                string text = node.GetTextPlus().Replace("<![CDATA[", "");
                // Checked after the "<![CDATA[" opener is removed, so a node holding only that
                // opener yields nothing.
                if (text.Length == 0)
                    return;
                String OutString;
                // Removes a trailing CDATA closer, so "<![CDATA[abc]]>" becomes "abc]]>" and then
                // "abc". Text that is just "]]>" becomes an empty string and is still passed on.
                if (text.EndsWith("]]>") && text.Length >= 3)
                    OutString = text.Substring(0, text.Length - 3);
                else
                    OutString = text;
                BLOCK_OutText(OutString);
            } else {
                // Each tag with no case of its own falls to the default, which writes the node as
                // text.
                switch (node.TagCode) {
                    case HTML.Tags.COMMENT:
                        BLOCK_Comment(node);
                        break;

                    case HTML.Tags.BODY:
                        // The body handler runs before its bgcolor is mapped to CSS; div and span
                        // below use the same order.
                        BLOCK_OutBody();
                        //depricated attributes mapped to CSS
                        MapColorAttributeToCSSStyle(node, HTML.Attributes.BGCOLOR, "background-color");
                        break;

                    case HTML.Tags.IMG:

                        BLOCK_Image(node);
                        break;

                    case HTML.Tags.A:
                        BLOCK_OutAnchor(node);
                        break;

                    case HTML.Tags.BR:
                        BLOCK_OutBreak(node);
                        break;

                    case HTML.Tags.DIV:
                        BLOCK_OutDiv(node);
                        MapColorAttributeToCSSStyle(node, HTML.Attributes.BGCOLOR, "background-color");
                        break;

                    case HTML.Tags.SPAN:
                        BLOCK_OutSpan(node);
                        MapColorAttributeToCSSStyle(node, HTML.Attributes.BGCOLOR, "background-color");
                        break;

                    // All six heading levels share one handler, which receives the node itself.
                    case HTML.Tags.H1:
                    case HTML.Tags.H2:
                    case HTML.Tags.H3:
                    case HTML.Tags.H4:
                    case HTML.Tags.H5:
                    case HTML.Tags.H6:
                        BLOCK_OutHeader(node);
                        break;

                    case HTML.Tags.PARAM:
                        BLOCK_Param(node);
                        break;

                    case HTML.Tags.PRINT:
                        BLOCK_OutText(node);
                        break;

                    case HTML.Tags.TABLE:
                        BLOCK_Table(node);
                        break;
                    
                    case HTML.Tags.TR:
                        // The colour is mapped when there is no current table, or when the current
                        // table has none of Alert, RepeaterHeaderTerminator or Repeater set.
                        if( currentTable == null //if not <tr> inside table
                            || //or if not the first (header) tr
                            (currentTable.Alert == null 
                             && currentTable.RepeaterHeaderTerminator == null 
                                && currentTable.Repeater == null 
                             )
                           ) 
                                MapColorAttributeToCSSStyle(node, HTML.Attributes.BGCOLOR, "background-color");
                        break;

                    case HTML.Tags.TD:
                        BLOCK_OutCell(node);
                        break;

                    case HTML.Tags.SCRIPT://<script type="text/smarty">
                        // The comparison is an exact, case-sensitive string match. Any other
                        // script type jumps to the default branch and is written as text.
                        if (node.GetAttributeValue("type") == "text/smarty") {
                            BLOCK_Smarty(node);
                        } else
                            goto default;

                        break;

                    default:
                        BLOCK_OutText(node);
                        break;
                }
            }
        }
    }
}
