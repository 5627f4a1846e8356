/*
 * A generic read interface that returns one Row-derived item by id, row number or index.
 */
using EC2.Data.MultispanBeam.Database.Rows.Base;

namespace EC2.Data.MultispanBeam.Database.Tables.Base
{
    #region IView<T>

    public interface IView<T> where T : Row
    {
        T Select(int id);

        T SelectById(int id);

        T SelectByRowNumber(int rowNumber);

        T SelectByIndex(int index);

    }

    

    #endregion IView<T>
}
