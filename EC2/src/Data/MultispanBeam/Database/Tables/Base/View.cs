/*
 * Wraps a table's list as a read-only live view, so changes to the source list show here. The
 * Select methods scan in order and return the first match or default; SelectByIndex throws for an
 * index out of range.
 */
using System.Collections.ObjectModel;
using System.Linq;
using EC2.Data.MultispanBeam.Database.Rows.Base;

namespace EC2.Data.MultispanBeam.Database.Tables.Base
{
    public class View<T> : ReadOnlyObservableCollection<T>, IView<T> where T : Row
    {
        public View(ObservableCollection<T> list) : base(list)
        {
        }

        public T Select(int id)
        {
            return this.Where(o => o.Id == id).FirstOrDefault();
        }

        public T SelectById(int id)
        {
            return Select(id);
        }

        public T SelectByRowNumber(int rowNumber)
        {
            return this.Where(o => o.RowNumber == rowNumber).FirstOrDefault();
        }

        public T SelectByIndex(int index)
        {
            return this[index];
        }
    }
}
