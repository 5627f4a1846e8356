using System.Windows;
using EC2.Math;

namespace EC2.BiaxialBendingVisualization
{
    /// <summary>
    /// Класс, хранящий данные для визуализации одного шага
    /// </summary>
    public class BiaxialBendingData
    {
        /// <summary>
        /// Zero in a default-built record means no iteration has been recorded.
        /// </summary>
        public int count; // Счетчик итераций
        public LogAction? action; // Действие, которое выполняется в итерации


        public Point AstPoint; // Точка розтягнутой арматуры
        public Point AccPoint; // Точка сжатого бетона
        public Point NsdPoint; // Точка внешней силы
        public Point UnderCuttingPoint; // Точка отсечки

        public Point RotationPoint; //Точка вращения

        public double A; // A
        public double B; // B
        public double C; // C
        public double A_s; // A_s
        public double Asten; // Asten
        public double Ascomp; // Ascomp
        public double Acc; // Acc
        public double F_c; // Усилие в бетоне
        public double Msds; // Целевая точка
        public double diff; // Проверка самососответствия
        public double sum; // Сумма Fs+Fc
        public double z; // Плечо внутренней пары сил

        /// <summary>
        /// Конструктор класса по умолчанию
        /// </summary>
        public BiaxialBendingData()
        {
            // A default record has no action, so consumers must handle a null action before
            // invoking or displaying it.
            action = null;
            count = 0;
            // Every point starts at the origin, so an unset point draws at zero rather than
            // failing.
            AccPoint = new Point();
            AstPoint = new Point();
            NsdPoint = new Point();
            UnderCuttingPoint = new Point();
            RotationPoint = new Point();
        }

        /// <summary>
        /// Конструктор данных для визуализации одного шага
        /// </summary>
        public BiaxialBendingData(int antiHang, LogAction act, Point ast, Point acc, Point nsd, Point under, Point rot, Line2d axis, 
            double a_s, double asten, double ascomp, double accarea, double f_c, double msds, double dif, double summ, double zz)
        {
            // The constructor argument is named antiHang, so the iteration count doubles as the
            // loop guard's counter at the moment of capture.
            count = antiHang;
            action = act;
            AstPoint = ast;
            AccPoint = acc;
            NsdPoint = nsd;
            UnderCuttingPoint = under;
            RotationPoint = rot;
            // The axis is stored as three plain coefficients rather than the Line2d itself, so
            // later changes to the passed line do not alter this record.
            A = axis.A;
            B = axis.B;
            C = axis.C;
            A_s = a_s;
            Asten = asten;
            Ascomp = ascomp;
            Acc = accarea;
            F_c = f_c;
            Msds = msds;
            diff = dif;
            sum = summ;
            z = zz;
        }
    }
}
