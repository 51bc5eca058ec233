/*
 * After payment, navigation goes to the rate-your-experience screen.
 */
namespace Shared
{
    public class PaidOrderNavigator : IPaidOrderNavigator
    {
        public void navigate()
        {
            SmartNavigator.Instance.Navigate<RateYourExperienceViewModel>();
        }
    }
}
