/*
 * Holds one validator's data for an order validation: a weight and the scale's response, whose
 * only content is an optional error code. ValidationDetailsContract keeps a list of these.
 */
namespace Shared.MivaLin.Contracts.Model
{
    public class ValidationDataContract
    {
        /// <summary>
        /// Weight of validation
        /// </summary>
        public double weight { get; set; }

        /// <summary>
        /// Scale validation response
        /// </summary>
        public ScaleResponseContract scaleResponse { get; set; }

        public ValidationDataContract() { }

        /// <summary>
        /// Both values are stored as given, and scaleResponse may be null.
        /// </summary>
        public ValidationDataContract(double weight, ScaleResponseContract scaleResponse)
        {
            this.weight = weight;
            this.scaleResponse = scaleResponse;
        }
    }

    public class ScaleResponseContract
    {
        /// <summary>
        /// Eror code from scale
        /// </summary>
        public ScaleErrorContract? error { get; set; }

        public ScaleResponseContract() { }

        public ScaleResponseContract(ScaleErrorContract? error)
        {
            this.error = error;
        }
    }
}
