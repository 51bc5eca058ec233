namespace Shared.MivaLin.Contracts.Model
{
    public class GaussianValidatorResultContract : ValidatorResultContract
    {
        /// <summary>
        /// The order's weight as measured by the weighing machine
        /// </summary>
        public double grossWeight { get; set; }

        /// <summary>
        /// The expected weight based on items measured
        /// </summary>
        public double realWeight { get; set; }

        /// <summary>
        /// The standard deviation used to compute the difference allowed
        /// </summary>
        public double stdDev { get; set; }

        public GaussianValidatorResultContract(){}

        public GaussianValidatorResultContract(double grossWeight, double realWeight, double stdDev)
        {
            this.grossWeight = grossWeight;
            this.realWeight = realWeight;
            this.stdDev = stdDev;
        }
    }
}
