/*
 * Extension methods for WPF flow-document block and inline collections. They filter blocks by
 * type, collect Image controls, manage sections identified by their Tag (insert, move, find and
 * remove them) and turn Typography superscript and subscript variants into baseline alignment.
 * Each section operation first takes a snapshot array with Sections() and then changes the live
 * BlockCollection. A section position is therefore an index among sections only, not among all
 * blocks. Tags are matched by comparing GetHashCode results rather than by Equals.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

namespace BraveRex.Reporting
{
    public static class FlowDocumentExtentions
    {
        public static Section[] Sections(this IEnumerable<Block> blocks)
        {
            return blocks.OfType<Section>().ToArray();
        }

        /// <summary>
        /// OfType&lt;Block&gt; keeps every non-null block, so this mainly copies the sequence into
        /// an array.
        /// </summary>
        public static Block[] Blocks(this IEnumerable<Block> blocks)
        {
            return blocks.OfType<Block>().ToArray();
        }

        public static Paragraph[] Paragraphs(this IEnumerable<Block> blocks)
        {
            return blocks.OfType<Paragraph>().ToArray();
        }

        public static Table[] Tables(this IEnumerable<Block> blocks)
        {
            return blocks.OfType<Table>().ToArray();
        }

        /// <summary>
        /// Collects images in document order. It descends into nested sections and into every cell
        /// of every table row group, reads the top-level inlines of paragraphs, and takes the
        /// direct child of a BlockUIContainer. Other block types, such as lists, are not searched.
        /// </summary>
        public static System.Windows.Controls.Image[] Images(this IEnumerable<Block> blocks)
        {
            List<System.Windows.Controls.Image> result = new List<System.Windows.Controls.Image>();
            foreach(Block block in blocks)
            {
                Section sectiom = block as Section;
                if(sectiom != null)
                {
                    // Recursion means sections nested at any depth are searched.
                    System.Windows.Controls.Image[] images = Images(sectiom.Blocks);
                    foreach (var image in images)
                        result.Add(image);
                    continue;
                }
                Table table = block as Table;
                if (table != null)
                {
                    foreach(var rowgroup in table.RowGroups)
                    {
                        foreach(TableRow row in rowgroup.Rows)
                        {
                            foreach(TableCell cell in row.Cells)
                            {
                                System.Windows.Controls.Image[] images = Images(cell.Blocks);
                                foreach (var image in images)
                                    result.Add(image);
                            }
                        }
                    }
                    continue;
                }
                Paragraph para = block as Paragraph;
                if (para != null)
                {
                    System.Windows.Controls.Image[] images = Images(para.Inlines);
                    foreach (var image in images)
                        result.Add(image);
                    continue;
                }
                BlockUIContainer ui = block as BlockUIContainer;
                if (ui != null)
                {
                    System.Windows.Controls.Image image = ui.Child as System.Windows.Controls.Image;
                    if(image != null)
                        result.Add(image);
                    continue;
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Only InlineUIContainer items directly in this collection are checked. Images inside Span
        /// or other nested inline elements are not reached.
        /// </summary>
        public static System.Windows.Controls.Image[] Images(this IEnumerable<Inline> inlines)
        {
            List<System.Windows.Controls.Image> result = new List<System.Windows.Controls.Image>();
            foreach (Inline inline in inlines)
            {
                InlineUIContainer container = inline as InlineUIContainer;
                if (container != null)
                {
                    System.Windows.Controls.Image image = container.Child as System.Windows.Controls.Image;
                    if (image != null)
                        result.Add(image);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Moves b2 so that it sits directly after b1. b2 is removed first because a block can't be
        /// inserted while it is still in a collection. b1 must remain in the collection and must
        /// not be the same block as b2.
        /// </summary>
        public static void MoveAfter(this BlockCollection blocks, Block b1, Block b2)
        {
            blocks.Remove(b2);
            blocks.InsertAfter(b1, b2);
        }

        public static void MoveBefore(this BlockCollection blocks, Block b1, Block b2)
        {
            blocks.Remove(b2);
            blocks.InsertBefore(b1, b2);
        }

        /// <summary>
        /// Replaces any section with the same tag, then places the new one. With sections A,B,C and
        /// pos 1, sect goes before B and becomes section index 1. With pos -1 or pos 3 or more, it
        /// is appended at the very end of the collection, after any non-section blocks.
        /// </summary>
        public static void InsertSection(this BlockCollection blocks, Section sect, int pos)
        {
            int p;
            // The int overload is chosen here, so p is a section index that RemoveSection(int) can
            // use. The removal happens before the snapshot below is taken, so pos counts only the
            // remaining sections.
            if (blocks.ContainSection(sect.Tag, out p))
                blocks.RemoveSection(p);
            Section[] current = blocks.Sections();
            int elements = current.GetLength(0);
            bool l = (pos > -1) && (pos < elements);
            if (l)
                blocks.InsertBefore(current[pos], sect);
            else
                blocks.Add(sect);
        }

        /// <summary>
        /// Swaps the tagged section with the section before it. With sections A,B,C and C's tag,
        /// the loop stops at 2 and C is moved before B. When no tag matches, currentPos ends equal
        /// to elements and nothing moves. The first section also stays where it is.
        /// </summary>
        public static void MoveSectionUp(this BlockCollection blocks, object sectTag)
        {
            Section[] current = blocks.Sections();
            int elements = current.GetLength(0);
            int currentPos = 0;
            foreach (Section sect in current)
            {
                object sTag = sect.Tag;
                // Sections whose Tag is null are skipped, so they never match.
                if ((sTag != null) && (sTag.GetHashCode() == sectTag.GetHashCode()))
                    break;
                currentPos++;
            }
            bool moveup = (currentPos > 0) && (currentPos < elements);
            if (moveup)
                blocks.MoveBefore(current[currentPos - 1], current[currentPos]);
        }

        /// <summary>
        /// Swaps the tagged section with the section after it by moving it after its successor.
        /// With sections A,B,C and A's tag, currentPos is 0 and A is moved after B. The last
        /// section gives currentPos of elements - 1 and stays in place. A missing tag gives
        /// currentPos of elements and also causes no move.
        /// </summary>
        public static void MoveSectionDown(this BlockCollection blocks, object sectTag)
        {
            Section[] current = blocks.Sections();
            int elements = current.GetLength(0);
            int currentPos = 0;
            foreach (Section sect in current)
            {
                object sTag = sect.Tag;
                if ((sTag != null) && (sTag.GetHashCode() == sectTag.GetHashCode()))
                    break;
                currentPos++;
            }
            bool movedown = ((currentPos >= 0) && (currentPos < (elements - 1)));
            if (movedown)
                blocks.MoveAfter(current[currentPos + 1], current[currentPos]);
        }

        /// <summary>
        /// Finds the first section whose tag hash matches sectTag and returns it through sect. sect
        /// is null and the result is false when nothing matches.
        /// </summary>
        public static bool ContainSection(this BlockCollection blocks, object sectTag, out Section sect)
        {
            Section[] current = blocks.Sections();
            int elements = current.GetLength(0);
            bool found = false;
            int i = 0;
            sect = null;
            while ((!found) && (i < elements))
            {
                object tag = current[i].Tag;
                found = (tag != null) && (tag.GetHashCode() == sectTag.GetHashCode());
                if (found)
                    sect = current[i];
                i++;
            }
            return found;
        }

        /// <summary>
        /// Same search, but it returns the section index instead, or -1 when not found. A null
        /// sectTag simply matches nothing.
        /// </summary>
        public static bool ContainSection(this BlockCollection blocks, object sectTag, out int pos)
        {
            Section[] current = blocks.Sections();
            int elements = current.GetLength(0);
            bool found = false;
            int i = 0;
            pos = -1;
            while ((!found) && (i < elements))
            {
                object tag = current[i].Tag;
                found = (tag != null) && (sectTag != null) && (tag.GetHashCode() == sectTag.GetHashCode());
                if (found)
                    break;
                i++;
            }
            if (found)
                pos = i;
            return found;
        }

        /// <summary>
        /// Removes the first section whose tag hash equals that of sectTag and returns it. It
        /// returns null when nothing matches, and the collection is then left unchanged.
        /// </summary>
        public static Section RemoveSection(this BlockCollection blocks, object sectTag)
        {
            Section[] current = blocks.Sections();
            int elements = current.GetLength(0);
            Section sect = null;
            bool found = false;
            int i = 0;
            while ((!found) && (i < elements))
            {
                bool r = false;
                object tag = current[i].Tag;
                // r is true when the current section should be skipped: its tag is null or its
                // hash differs.
                r = (tag == null) || !(tag.GetHashCode() == sectTag.GetHashCode());
                if (r)
                {
                    i++;
                    continue;
                }
                else
                {
                    sect = current[i];
                    found = true;
                }                
            }
            if (found)
                blocks.Remove(sect);
            return sect;
        }

        /// <summary>
        /// pos is an index into the section snapshot, for example the value from ContainSection. An
        /// index outside 0..count-1 removes nothing and returns null.
        /// </summary>
        public static Section RemoveSection(this BlockCollection blocks, int pos)
        {
            Section[] current = blocks.Sections();
            int elements = current.GetLength(0);
            Section sect = null;
            bool ok = (pos > -1) && (pos < elements);
            if (ok)
            {
                sect = current[pos];
                blocks.Remove(sect);
            }
            return sect;
        }

        /// <summary>
        /// Counts only Section blocks. Paragraphs, tables and other blocks at this level are not
        /// included.
        /// </summary>
        public static int SectionCount(this BlockCollection blocks)
        {
            Section[] current = blocks.Sections();
            return current.GetLength(0);
        }

        /// <summary>
        /// Removes every section whose Tag is not in withoutNames. Each Tag must be a string or
        /// null, because the cast throws for any other type. A section with a null tag is kept only
        /// if the list contains null.
        /// </summary>
        public static void RemoveAllSections(this BlockCollection blocks, List<string> withoutNames)
        {
            Section[] current = blocks.Sections();
            int elements = current.GetLength(0);
            List<Section> toremove = new List<Section>();
            for (int i = 0; i < elements; i++)
            {
                string tag = (string)current[i].Tag;
                bool found = false;
                // The string == operator compares text, so equal names in different string
                // instances still match.
                foreach (string name in withoutNames)
                {
                    if (tag == name)
                    {
                        found = true;
                        break;
                    }
                }
                if (found)
                    continue;
                toremove.Add(current[i]);
            }
            // The removals are collected first and applied afterwards so that the block collection
            // is not changed while the snapshot is being scanned. Each removal takes out the
            // collected section itself.
            foreach (var s in toremove)
                blocks.Remove(s);
        }      

        /// <summary>
        /// Shortcut for the conversion without shrinking the font.
        /// </summary>
        public static int ConvertSubSupToRTBFormat(this IEnumerable<Block> blocks)
        {
            return blocks.ConvertSubSupToRTBFormat(false);
        }

        /// <summary>
        /// Walks blocks recursively through sections, paragraphs and table cells. It applies the
        /// inline conversion and adds up the counts from paragraphs reached directly or through
        /// nested sections.
        /// </summary>
        public static int ConvertSubSupToRTBFormat(this IEnumerable<Block> blocks, bool decreaseFont)
        {
            int convertions = 0;
            foreach (Block block in blocks)
            {
                Section sectiom = block as Section;
                if (sectiom != null)
                    convertions += sectiom.Blocks.ConvertSubSupToRTBFormat(decreaseFont);
                else
                {
                    Paragraph para = block as Paragraph;
                    if (para != null)
                        convertions += para.Inlines.ConvertSubSupToRTBFormat(decreaseFont);
                    // This check is separate from the paragraph check, so a block is tested as
                    // both paragraph and table. Only one of the two casts can succeed.
                    Table table = block as Table;
                    if (table != null)
                        foreach (var rowgroup in table.RowGroups)
                            foreach (TableRow row in rowgroup.Rows)
                                foreach (TableCell cell in row.Cells)
                                    cell.Blocks.ConvertSubSupToRTBFormat(decreaseFont);             
                }
            }
            return convertions;
        }


        public static int ConvertSubSupToRTBFormat(this InlineCollection inlines)
        {
            return inlines.ConvertSubSupToRTBFormat(false);
        }

        /// <summary>
        /// Replaces each superscript or subscript Typography variant on a top-level inline with the
        /// matching BaselineAlignment, and resets the variant to Normal. With decreaseFont, the
        /// size is divided by 1.2, so 12 becomes 10. Without it, the divisor is 1 and the size
        /// stays the same.
        /// </summary>
        public static int ConvertSubSupToRTBFormat(this InlineCollection inlines, bool decreaseFont)
        {
            int convertions = 0;
            double decreaseValue = decreaseFont ? 1.2 : 1;
            foreach (Inline inline in inlines)
            {
                // typo is the inline's Typography accessor, so setting Variants below writes back
                // to this inline.
                var typo = inline.Typography;
                if (typo.Variants == FontVariants.Superscript)
                {
                    inline.FontSize = inline.FontSize / decreaseValue;
                    inline.BaselineAlignment = BaselineAlignment.Superscript;
                    typo.Variants = FontVariants.Normal;
                    convertions++;
                }
                // The superscript branch has already reset Variants to Normal by this point, so
                // this test can't also match that inline. Each inline is converted and counted at
                // most once.
                if (typo.Variants == FontVariants.Subscript)
                {
                    inline.FontSize = inline.FontSize / decreaseValue;
                    inline.BaselineAlignment = BaselineAlignment.Subscript;
                    typo.Variants = FontVariants.Normal;
                    convertions++;
                }
            }
            return convertions;
        }
    }
}
