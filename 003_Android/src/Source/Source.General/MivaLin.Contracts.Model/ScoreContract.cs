namespace Shared.MivaLin.Contracts.Model
{
    /// <summary>
    /// Summary of different scores to evaluate the probability for a suspect in the current order
    /// </summary>
    public class ScoreContract
    {
        /// <summary>
        /// A sigmoid function value of a weighted sum of inputs that indicate the trustworthiness of an account.
        /// </summary>
        public int? reliability { get; set; }

        public ScoreContract(int? reliability)
        {
            this.reliability = reliability;
        }

    }
}
