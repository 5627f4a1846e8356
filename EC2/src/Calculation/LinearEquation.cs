/*
 * Line y = CoeffA·x + CoeffB that can be read both ways; a vertical line is marked by
 * IsNotFunction with its X in X0_ifNotFunc.
 */
namespace EC2.Calculation
{
	public struct LinearEquation
	{
		private bool isNotFunction;
		private double coeffA;
		private double coeffB;
		private double x0IfNotFunc;
		public bool IsNotFunction
		{
			get
			{
				return this.isNotFunction;
			}
			set
			{
				this.isNotFunction = value;
			}
		}
		public double CoeffA
		{
			get
			{
				return this.coeffA;
			}
			set
			{
				this.coeffA = value;
			}
		}
		public double CoeffB
		{
			get
			{
				return this.coeffB;
			}
			set
			{
				this.coeffB = value;
			}
		}
		public double X0_ifNotFunc
		{
			get
			{
				return this.x0IfNotFunc;
			}
			set
			{
				this.x0IfNotFunc = value;
			}
		}
		public double ReturnY(double x)
		{
			return this.CoeffA * x + this.CoeffB;
		}
		/// <summary>
		/// A vertical line returns its fixed X for any y; otherwise y=7, A=2, B=1 gives 3. ReturnY
		/// ignores the flag.
		/// </summary>
		public double ReturnX(double y)
		{
			if (this.IsNotFunction)
			{
				return this.X0_ifNotFunc;
			}
			return (y - this.CoeffB) / this.CoeffA;
		}
	}
}
