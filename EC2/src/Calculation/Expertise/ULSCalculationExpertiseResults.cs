using System.Collections.Generic;
using System.Windows;

namespace EC2.Calculation.Expertise
{
    /// <summary>
    /// Табличный результат расчета экспертизы проверки сечения по предельному состоянию.
    /// </summary>
    public class ULSCalculationExpertiseResults : ExpertiseResult
    {
        /// <summary>
        /// Результаты для каждого стержня.
        /// </summary>
        public List<ResultsForRod> ResultsForRods { get; set; }

        /// <summary>
        /// Точки сжатой области бетона.
        /// </summary>
        public List<List<Point>> CompressionArea { get; set; }
    }
}
