/*
 * Keeps an ordered list of stem elements for one column of a footer or header, along with a snap
 * point and the owner passed to the constructor. Elements are added, inserted, found or removed by
 * position. Each add or insert returns the element's resulting index, which callers can later use
 * with the indexer or EraseElement.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Drawing;

namespace BraveRex.Reporting.rMigraDoc
{
    public class ColumnElement : IEnumerable<StemElement>
    {
        public enum Alignment {aTop,aBottom};
        /// <summary>
        /// Created in the constructor, so it is non-null for any instance built through it.
        /// </summary>
        List<StemElement> _elements = null;
        public System.Collections.Generic.IEnumerator<StemElement> GetEnumerator()
        {
            foreach (StemElement e in _elements)
                yield return e;
        }
        
	    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator(){
		    return GetEnumerator(); 
        }
        
        public StemElement this [int i] {
	        get {
	            return _elements[i];
	        }
	        set {
    	        _elements[i]=value;
        	}
	    }
        
        public int Count { get { return _elements.Count; } }
        PointF _snapPoint;
        public System.Drawing.PointF SnapPoint
        {
            get { return _snapPoint; }
            set { _snapPoint=value; }
        }
        FooterOrHeader _owner;
        public FooterOrHeader Owner{ get { return _owner; } }
        
        public ColumnElement(FooterOrHeader owner)
        {
            _elements = new List<StemElement>();
            _owner=owner;
        }
        

        public int AddText(String controlMark, String text)
        {
            StemElement tse=StemElement.CreateTextElement(this,controlMark,text); 
            _elements.Add(tse);
            // The new element is appended, so its index is the last one; e.g. with 3 elements
            // already present this returns 3.
            return _elements.Count-1;
        }
        public int AddImage(String controlMark, String path)
        {
            StemElement tse=
            StemElement.CreateImageElement(this, controlMark, path);
            _elements.Add(tse);
            return _elements.Count-1;
        }
        public int  AddElement(StemElement element){
            _elements.Add(element);
            return _elements.Count-1;
        }                        
        /// <summary>
        /// Out-of-range positions are clamped rather than rejected: a negative pos becomes 0, and a
        /// pos at or past Count appends, e.g. pos 10 with 2 elements returns 2.
        /// </summary>
        public int  InsertElement(int pos, StemElement element){
            int result=-1;
            if (pos<0)
                pos=0;
            if (pos<_elements.Count){
                result=pos;
                _elements.Insert(pos,element);
            }
            else{
              _elements.Add(element);
              result=_elements.Count-1;
            }
            return result;
        }
        /// <summary>
        /// Linear scan that returns the first match by string equality, or -1 when none matches, so
        /// a duplicate mark never finds the later element.
        /// </summary>
        public int GetElementPositionByControlMark(String controlMark){
            int result=-1;
            int i=0;
                for(i=0; i<_elements.Count;i++)
                    if (_elements[i].ControlMark==controlMark) {
                       result=i; 
                       break;
                    }
                return result;
        }
        /// <summary>
        /// Finds this column's position among the owner's entries by comparing each with ==,
        /// returning -1 when none matches.
        /// </summary>
        public int MyNumberIs()
        {
            int nmbr=-1;
            int i=0;
                while (i< _owner.Count){
                    if (_owner[i]==this) {
                       nmbr=i; 
                       break;
                    }
                    i++;
                }
                return nmbr;
        }

        public void Clear(){_elements.Clear();}
        /// <summary>
        /// Removes and returns the element; a pos outside 0..Count-1 makes the list throw.
        /// </summary>
        public StemElement EraseElement(int pos){
            StemElement se=_elements[pos]; 
            _elements.RemoveAt(pos);
            return se;
        }

    }
}
