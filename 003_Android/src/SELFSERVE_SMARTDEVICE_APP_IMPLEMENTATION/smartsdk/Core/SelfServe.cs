/*
 * Relays bag-selection events to a view. Setting didDinish to true calls FinishedChoosingBags.
 * Setting Bags to a non-empty list sets didGetBags, which calls bagsViewBindHandler unless the
 * view reports that bags were already chosen. The getters keep no state and return false or null.
 */
namespace Shared
{
	public class FinishedWithBagsListener
	{
		private IFinishedWithBagsDelegate mainView;
		public bool didDinish
        {
            get
            {
                return false;
            }
            set
            {
                if (value)
                {
                    mainView.FinishedChoosingBags();
                }
            }
        }


        public System.Collections.Generic.List<ScannedItem> Bags
        {
            get
            {
                return null;
            }
            set
            {
                if (value != null && value.Count > 0)
                {
                    didGetBags = true;
                }
            }
        }


        public bool didGetBags
        {
            get
            {
                return false;
            }
            set
            {
                if (value && !mainView.didChooseBags())
                {
                    mainView.bagsViewBindHandler();
                }
            }
        }

        /// <summary>
        /// The view must be non-null before any setter runs, because every setter that acts calls
        /// into it.
        /// </summary>
        public FinishedWithBagsListener(IFinishedWithBagsDelegate view)
		{
			this.mainView = view;
		}
	}
}
