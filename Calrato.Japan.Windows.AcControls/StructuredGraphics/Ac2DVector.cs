/*
 * Holds a double-precision 2D vector for drawing code. Arithmetic operators and the Get methods
 * return new instances and leave their operands unchanged; only the X and Y setters change a
 * vector in place. Conversion to and from PointF links it to GDI+, and matrix products pass
 * through PointF, so they run at float precision. The nested converter, named by the TypeConverter
 * attribute, turns a vector into an "x,y" string and back with the invariant culture.
 */
#region Using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
#endregion

namespace Calrato.Japan.Windows.AcControls.StructuredGraphics
{
	/// <summary>
	/// 2次元のベクトルを表現するクラス
	/// </summary>
	[TypeConverter(typeof(Ac2DVectorConverter))]
	public class Ac2DVector
	{
		/// <summary>
		/// Protected so derived classes can read and change the components directly, without going
		/// through the X and Y properties.
		/// </summary>
		protected double x;
		protected double y;
		
		#region コンストラクタ
		public Ac2DVector()
		{
			this.x = 0.0;
			this.y = 0.0;
		}
		/// <summary>
		/// Copies the components of the given vector; a null argument throws when its fields are
		/// read.
		/// </summary>
		public Ac2DVector( Ac2DVector vector )
		{
			this.x = vector.x;
			this.y = vector.y;
		}
		public Ac2DVector( double x, double y )
		{
			this.x = x;
			this.y = y;
		}
		public Ac2DVector(PointF point)
		{
			this.x = point.X;
			this.y = point.Y;
		}
		#endregion
		
		#region 定義
		public Ac2DVector Clone()
		{
			return new Ac2DVector(this);
		}
		/// <summary>
		/// Explicit because narrowing double to float can lose precision or overflow to infinity.
		/// </summary>
		public static explicit operator PointF( Ac2DVector vector )
		{
			return new PointF( (float)vector.x, (float)vector.y );
		}
		public static explicit operator Ac2DVector(PointF point)
		{
			return new Ac2DVector(point.X, point.Y );
		}
		/// <summary>
		/// Unary plus returns a copy, not the same instance.
		/// </summary>
		public static Ac2DVector operator +( Ac2DVector vector )
		{
			return new Ac2DVector( vector );
		}
		public static Ac2DVector operator -( Ac2DVector vector )
		{
			return new Ac2DVector( -vector.x, -vector.y );
		}
		public static Ac2DVector operator +( Ac2DVector aVector, Ac2DVector bVector )
		{
			return new Ac2DVector( aVector.x + bVector.x, aVector.y + bVector.y );
		}
		public static Ac2DVector operator -( Ac2DVector aVector, Ac2DVector bVector )
		{
			return new Ac2DVector( aVector.x - bVector.x, aVector.y - bVector.y );
		}
		public static Ac2DVector operator *( Ac2DVector vector, double value )
		{
			return new Ac2DVector( vector.x * value, vector.y * value );
		}
		public static Ac2DVector operator /( Ac2DVector vector, double value )
		{
			return new Ac2DVector( vector.x / value, vector.y / value );
		}
		public static Ac2DVector operator *( double value, Ac2DVector vector )
		{
			return new Ac2DVector( value * vector.x, value * vector.y );
		}
		/// <summary>
		/// Dot product: (1,2)*(3,4) = 1*3 + 2*4 = 11.
		/// </summary>
		public static double operator *( Ac2DVector aVector, Ac2DVector bVector )
		{
			return aVector.x * bVector.x + aVector.y * bVector.y;
		}
		/// <summary>
		/// Treats the vector as a point, so translation applies: a matrix translating by (10,0)
		/// maps (1,2) to (11,2). The one-element array is needed because TransformPoints works on
		/// arrays in place.
		/// </summary>
		public static Ac2DVector operator *( Matrix matrix, Ac2DVector vector )
		{
			PointF[] rPointF = new PointF[] {(PointF)vector};
			matrix.TransformPoints(rPointF);
			return new Ac2DVector(rPointF[0]);
		}
		public override bool Equals(object obj) {
			var vector = obj as Ac2DVector;
			if(vector == null) {
				return false;
			} else {
				return this.x.Equals(vector.x) && this.y.Equals(vector.y);
			}
		}
		/// <summary>
		/// XOR of the component hashes gives vectors that Equals calls equal the same hash.
		/// </summary>
		public override int GetHashCode()
		{
			return this.x.GetHashCode() ^ this.y.GetHashCode();
		}
		#endregion
		
		#region プロパティ定義
		/// <summary>
		/// X成分
		/// </summary>
		public double X
		{
			get { return this.x; }
			set { this.x = value; }
		}
		/// <summary>
		/// Y成分
		/// </summary>
		public double Y
		{
			get { return this.y; }
			set { this.y = value; }
		}
		#endregion
		
		#region ベクトル演算
		/// <summary>
		/// 絶対値
		/// </summary>
		public virtual double GetLength()
		{
			return Math.Sqrt( this.x*this.x + this.y*this.y );
		}
		/// <summary>
		/// 絶対値の2乗
		/// </summary>
		public virtual double GetLength2()
		{
			return ( this.x*this.x + this.y*this.y );
		}
		/// <summary>
		/// 正規化ベクトルを取得
		/// </summary>
		public virtual Ac2DVector GetNormal()
		{
			// For (3,4) the length is 5 and the result is (0.6,0.8); a zero-length vector yields
			// (0,0) instead of dividing by zero.
			double rLength = this.GetLength();
			if ( rLength <= 0.0 )
			{
				return new Ac2DVector( );
			}
			return new Ac2DVector( this.x / rLength, this.y / rLength );
		}
		/// <summary>
		/// 距離を取得(fast)
		/// </summary>
		public virtual double GetDistance(Ac2DVector vector)
		{
			// Builds the difference vector and measures it; GetDistance2 skips the square root
			// when distances only need comparing.
			return (this - vector).GetLength();
		}
		/// <summary>
		/// 距離の2乗を取得(faster)
		/// </summary>
		public virtual double GetDistance2(Ac2DVector vector)
		{
			return (this - vector).GetLength2();
		}
		/// <summary>
		/// 指定した長さのベクトルを取得
		/// </summary>
		public virtual Ac2DVector GetAdjustedLengthVector(double length)
		{
			// Scales the unit vector: (3,4) with length 10 gives (6,8); a zero vector stays (0,0)
			// whatever the length.
			var vector = this.GetNormal();
			return vector * length;
		}
		#endregion
		
		#region 静的メソッド
		/// <summary>
		/// マトリクスを乗算した配列を取得
		/// </summary>
		public static void TransformVectors(Matrix matrix, Ac2DVector[] vector)
		{
			// Replaces each element with a new transformed vector; the array itself changes in
			// place while the vector objects it held do not.
			for(int i = 0; i < vector.Length; i++) {
				vector[i] = matrix * vector[i];
			}
		}
		/// <summary>
		/// GDI+の座標に変換する
		/// </summary>
		public static PointF[] DimensionConvert(Ac2DVector[] vector)
		{
			var length = vector.Length;
			var rPointF = new PointF[length];
			for(int i = 0; i < length; i++)
			{
				rPointF[i] = (PointF)vector[i];
			}
			return rPointF;
		}
		#endregion
		
		#region Converter
		public class Ac2DVectorConverter : ExpandableObjectConverter
		{
			public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
			{
				if (destinationType == typeof(Ac2DVector)) {
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(string) && value is Ac2DVector) {
					var vector = (Ac2DVector)value;
					// Produces the "x,y" form that ConvertFrom splits back apart, with the invariant
					// culture so a decimal comma never joins the separator.
					return vector.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + vector.Y.ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
			
			
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string)) {
					return true;
				}
				return base.CanConvertFrom(context, sourceType);
			}
			public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value)
			{
				if (value is string) {
					// A limit of 2 keeps any further commas inside the second part; a string with
					// no comma has no second part, so reading arrString[1] throws.
					var arrString = value.ToString().Split(new char[] {','}, 2);
					var vector = new Ac2DVector();
					vector.X = double.Parse(arrString[0], System.Globalization.CultureInfo.InvariantCulture);
					vector.Y = double.Parse(arrString[1], System.Globalization.CultureInfo.InvariantCulture);
					return vector;
				}
				return base.ConvertFrom(context, culture, value);
			}
		}
		#endregion
	}
}
