using System;
using System.Collections.Generic;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace BraveRex.Reporting.rTextSharp
{
    public class ColumnElement: IEnumerable<StemElement>
    //класс - контейнер для выводимых элементов любой разновидности.
    {
        public enum Alignment
        {
            aTop,
            aBottom
        }

        /// <summary>
        /// The column's list must not be modified while this enumeration runs, or the list's
        /// enumerator throws.
        /// </summary>
        public IEnumerator<StemElement> GetEnumerator()
        {
            foreach (StemElement element in m_elements)
            {
                yield return element;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public StemElement this[int i]
        //индексатор. позволяет адресоваться к конкретному элементу в колонке
        {
            get { return m_elements[i]; }
            set { m_elements[i] = value; }
        }

        public int Count { get { return m_elements.Count; } }

        public PointF SnapPoint //правая верхняя точка, к которой будет привязан элемент в методе "отрисовать колонку"
        {
            get { return m_pnt; }
            set { m_pnt = value; }
        }

        public FooterOrHeader Owner { get { return m_owner; } }

        public ColumnElement(FooterOrHeader owner)
        {
            m_elements = new List<StemElement>();
            this.m_owner = owner;
        }


        /// <summary>
        /// Each Add method returns the new element's index, which stays valid only until an insert
        /// or erase before it.
        /// </summary>
        public int AddText(string controlMark, string text)
        //принимает на входе текст и добавляет его.
        {
            StemElement element = StemElement.CreateTextElement(this, controlMark, text);
            this.m_elements.Add(element);
            return this.m_elements.Count - 1;
        }

        public int AddImage(string controlMark, string path)
        //добавить в колонку изображение
        {
            StemElement element = StemElement.CreateImageElement(this, controlMark, path);
            this.m_elements.Add(element);
            return this.m_elements.Count - 1;
        }


        public int AddElement(StemElement element)
        //добавить в колонку элемент любого типа.
        {
            this.m_elements.Add(element);
            return this.m_elements.Count - 1; 
        }
        
        /// <summary>
        /// Out-of-range positions are clamped rather than rejected: -5 inserts at 0, and 7 in a
        /// column of 3 appends and returns 3. The returned index is where the element actually
        /// landed.
        /// </summary>
        public int InsertElement(int pos, StemElement element)
        //добавить в конкретное место колонки. Отрицательная позиция - вставит в начало, позиция за концом - в конец колонки.
        // в любом случае вернет позицию, в которой был вставлен элемент
        {
            int insPos;
            if (pos < 0)
                pos = 0;
            if (pos < this.m_elements.Count)
            {
                this.m_elements.Insert(pos, element);
                insPos = pos;
            }
            else
            {
                this.m_elements.Add(element);
                insPos = this.m_elements.Count - 1;
            }
            return insPos;
        }

        /// <summary>
        /// Only the first match is returned, so duplicate marks shadow later elements. Comparison
        /// is ordinal string equality; a null mark matches an element whose mark is null.
        /// </summary>
        public int GetElementPositionByControlMark(string controlMark)
        //получить позицию элемента в списке по его контрольной метке. Возвращает -1, если не найдет
        {
            int tpos = -1;
            for (int pos = 0; pos < this.m_elements.Count; pos++)
                if (this.m_elements[pos].ControlMark == controlMark)
                {
                    tpos = pos;
                    break;
                }
            return tpos;
        }

        public int MyNumberIs()
        //определить индекс колонки в списке колонок текущей области футера
        {
            int tpos = -1;
            for (int pos = 0; pos < this.m_owner.Count; pos++)
                if ((object)m_owner[pos] == this)
                {
                    tpos = pos;
                    break;
                }
            return tpos;
        }
        
        
        public void Clear()
        //"опустошить" колонку
        {
            m_elements.Clear();
        }
        
        /// <summary>
        /// An out-of-range pos throws from the list before anything is removed. Later elements
        /// shift down by one, so indexes returned earlier by Add or Insert go stale.
        /// </summary>
        public StemElement EraseElement(int pos)
        //стереть элемент из колонки
        {
            StemElement resultValue = m_elements[pos];
            m_elements.RemoveAt(pos);
            return resultValue;
        }

        private List<StemElement> m_elements; //сам список элементов
        private PointF m_pnt;
        /// <summary>
        /// Fixed at construction so MyNumberIs always searches the same owner.
        /// </summary>
        private readonly FooterOrHeader m_owner;
    }
}
