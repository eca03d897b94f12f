/*
 * Bundles four double results into a value type that is copied whenever it is assigned or passed.
 */
namespace STF101.Models.Standard.PropBuckling
{
	public struct ArrestorUtilResult
	{
		public double Utilisation;

		public double Ppr;

		public double PprArrestor;

		public double Px;
	}
}
