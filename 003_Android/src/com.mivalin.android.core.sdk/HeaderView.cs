/*
 * Builds an app header from a delegate-driven layout, with a menu button, separators, a swappable
 * title component and up to three action components. When the view is attached, init inflates
 * header_layout once, finds the child views and creates a SafeClickImposer. It then applies both
 * delegates. The view delegate decides what is shown, and the control delegate receives menu and
 * title presses. Assigning a delegate re-applies it only after init has run, so delegates set
 * before attachment take effect at attach time. Detaching disposes the click imposer.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Constraints;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared.MivaLin.Views;
using Shared.MivaLin.Views.Header;
using Action = System.Action;

namespace com.mivalin.android.core.sdk
{
    public class HeaderView : RelativeLayout
    {
        /// <summary>
        /// Backing store for viewDelegate; the setup and refresh methods read this directly rather
        /// than the public property.
        /// </summary>
        private HeaderViewDelegate _v
        {
            get;
            set;
        }

        public HeaderViewDelegate viewDelegate
        {
            get
            {
                return _v;
            }
            set
            {
                // A non-null safeClickImposer shows that init has already found the child views.
                // Before that, the value is only stored, and init applies it on attach.
                _v = value;
                if (safeClickImposer != null)
                {
                    setupViewDelegate();
                }
            }
        }

        private HeaderControlDelegate _c
        {
            get;
            set;
        }

        public HeaderControlDelegate controlDelegate
        {
            get
            {
                return _c;
            }
            set
            {
                // As with viewDelegate, click handlers are wired here only after init has run;
                // otherwise init wires them on attach.
                _c = value;
                if (safeClickImposer != null)
                {
                    setupControlDelegate();
                }
            }
        }

        private ConstraintLayout menuLayout = null;
        private ImageView menuImage = null;

        private View menuSeparator = null;
        private View backSeparator = null;

        private LinearLayout headerComponentsLayout = null;

        private RelativeLayout titleLayout = null;

        /// <summary>
        /// Created in init and used to attach every click handler in the header, including the
        /// menu, the title and each component view; disposed in deinit.
        /// </summary>
        private SafeClickImposer safeClickImposer = null;

        private HeaderViewTitleType titleType;
        /// <summary>
        /// Holds the title component currently added to titleLayout, so that re-applying the view
        /// delegate can remove it before adding a new one.
        /// </summary>
        private Shared.IHeaderView titleHeader = null;

        public HeaderView(Context context) : base(context)
        {
            
        }

        public HeaderView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public HeaderView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        public HeaderView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {

        }

        protected HeaderView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // init runs on every attach, so child lookups and delegate setup are repeated each
            // time the view enters a window.
            init();
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            deinit();
        }

        private void init()
        {
            // menuLayout is null only before the first inflation, so header_layout is inflated
            // into this view once; later attaches reuse the existing children.
            if (menuLayout == null)
            {
                LayoutInflater.From(Context).Inflate(Resource.Layout.header_layout, this, true);
            }

            menuLayout = FindViewById<Android.Support.Constraints.ConstraintLayout>(Resource.Id.menuLayout);
            menuImage = FindViewById<ImageView>(Resource.Id.headerMenuImage);
            menuSeparator = FindViewById(Resource.Id.headerMenuSeparator);
            backSeparator = FindViewById(Resource.Id.headerBackSeparator);
            titleLayout = FindViewById<RelativeLayout>(Resource.Id.totalLayout);
            headerComponentsLayout = FindViewById<LinearLayout>(Resource.Id.headerComponentsLinearLayout);

            if(safeClickImposer == null)
            {
                safeClickImposer = new SafeClickImposer();
            }

            // Both setups need the views found above. The control setup also needs
            // safeClickImposer, so these calls must stay after the lookups and the imposer
            // creation.
            setupViewDelegate();
            setupControlDelegate();
        }

        private void deinit()
        {
            safeClickImposer?.Dispose();
        }

        private void setupViewDelegate()
        {
            if (_v == null) return;

            titleType = _v.GetTitleType();

            // ReloadHeaderComponents clears the component layout before rebuilding, so repeated
            // setups do not stack duplicate components.
            RefreshMenuButton();
            RefreshSeparators();
            ReloadHeaderComponents();


            GravityFlags gravity = _v.GetTitleGravity();
            // Removing the previous title first keeps a re-applied delegate from leaving two
            // titles in titleLayout.
            if (titleHeader != null)
            {
                titleLayout.RemoveView(titleHeader as ViewGroup);
                titleHeader = null;
            }
            // Currency and Text titles apply the delegate's gravity to their text view, and
            // ExternalCurrency ignores it. Image and any other type leave titleHeader null, so no
            // title component is added.
            switch(titleType)
            {
                case HeaderViewTitleType.Currency:
                    {
                        titleHeader = new CurrencyHeaderTitleComponentView(Context);
                        (titleHeader as CurrencyHeaderTitleComponentView).currencyTextView.Gravity = gravity;
                        break;
                    }
                case HeaderViewTitleType.Text:
                    {
                        titleHeader = new TextHeaderTitleComponentView(Context);
                        (titleHeader as TextHeaderTitleComponentView).titleTextView.Gravity = gravity;
                        break;
                    }
                case HeaderViewTitleType.ExternalCurrency:
                    {
                        titleHeader = new ExternalTotalsHeaderTitleComponentView(Context);
                        break;
                    }
                case HeaderViewTitleType.Image:
                default:
                    {
                        break;
                    }

            }
            if (titleHeader != null)
            {
                titleLayout.AddView(titleHeader as ViewGroup, new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
                // The delegate receives the new title only after it is in the layout, so it can
                // bind data to an attached view.
                _v.onTotalsHeaderAttached(titleHeader);
            }
        }

        private void setupControlDelegate()
        {
            if (_c == null) return;

            // The lambda reads _c each time the menu is pressed. The method group for the title
            // binds to the _c instance current at this call.
            safeClickImposer.Impose(menuLayout, () => _c.OnHeaderMenuPressed());
            safeClickImposer.Impose(titleLayout, _c.OnHeaderTitlePressed);
        }

        private void setupHeaderComponents()
        {
            var components = _v.getHeaderComponents();
            // A null or empty list leaves the header with no components. More than three throws
            // ArgumentOutOfRangeException; by then ReloadHeaderComponents has already cleared the
            // old components.
            if (components == null || components.Count == 0)
            {
                return;
            }

            if(components.Count > 3)
            {
                throw new ArgumentOutOfRangeException();
            }

            components = reorderList(components);

            // Each component is added with weight 1, so WeightSum equals the total weight. For
            // example, two components give a sum of 2 with one share each.
            headerComponentsLayout.WeightSum = components.Count;

            foreach(var c in components)
            {
                // A type that matches none of these four cases adds no view, but it still counts
                // toward WeightSum.
                switch(c.type)
                {
                    case HeaderComponentType.Bags:
                    {
                        generateBagsComponent(c.bindAction, c.clickAction);
                        break;
                    }

                    case HeaderComponentType.TotalItems:
                    {
                        generateTotalItemsComponent(c.bindAction, c.clickAction);
                        break;
                    }

                    case HeaderComponentType.EditCart:
                    {
                        generateEditCartComponent(c.clickAction);
                        break;
                    }

                    case HeaderComponentType.TextOnly:
                    {
                        generateTextOnlyComponent(c.bindAction, c.clickAction);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// List.Sort reorders the delegate's list in place into the order Bags, TotalItems,
        /// EditCart, TextOnly. For example, [TextOnly, Bags, EditCart] becomes [Bags, EditCart,
        /// TextOnly]. Items of the same type compare equal, and List.Sort does not keep their
        /// original order.
        /// </summary>
        private List<HeaderComponent> reorderList(List<HeaderComponent> list)
        {
            //order by type, bags first
            list.Sort((a, b) =>
            {
                if(a.type == HeaderComponentType.Bags && b.type != HeaderComponentType.Bags)
                {
                    return -1;
                }

                if(a.type != HeaderComponentType.Bags && b.type == HeaderComponentType.Bags)
                {
                    return 1;
                }

                if(a.type == HeaderComponentType.TotalItems && b.type != HeaderComponentType.TotalItems)
                {
                    return -1;
                }

                if(a.type != HeaderComponentType.TotalItems && b.type == HeaderComponentType.TotalItems)
                {
                    return 1;
                }

                if(a.type == HeaderComponentType.EditCart && b.type != HeaderComponentType.EditCart)
                {
                    return -1;
                }

                if(a.type != HeaderComponentType.EditCart && b.type == HeaderComponentType.EditCart)
                {
                    return 1;
                }

                if(a.type == HeaderComponentType.TextOnly && b.type != HeaderComponentType.TextOnly)
                {
                    return -1;
                }

                if(a.type != HeaderComponentType.TextOnly && b.type == HeaderComponentType.TextOnly)
                {
                    return 1;
                }

                return 0;
            });

            return list;
        }

        private void generateTextOnlyComponent(Action<SmartScalableTextView> bindAction, Action clickAction)
        {
            //add the view
            var c = new TextOnlyHeaderComponentView(Context);
            // Each generate method follows the same steps: it adds its view with weight 1, passes
            // the view's text field to bindAction for data binding, and registers clickAction
            // through safeClickImposer. Null actions are skipped.
            headerComponentsLayout.AddView(c, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent, 1f));

            //bind data
            if (bindAction != null)
            {
                bindAction(c.textView);
            }

            //setup click actions
            if (clickAction != null)
            {
                safeClickImposer.Impose(c, clickAction);
            }
        }

        private void generateEditCartComponent(Action clickAction)
        {
            //add the view
            var c = new EditCartHeaderComponentView(Context);
            // This component has no text to bind, so only the click action is wired.
            headerComponentsLayout.AddView(c, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent, 1f));

            //setup click actions
            if (clickAction != null)
            {
                safeClickImposer.Impose(c, clickAction);
            }
        }

        private void generateTotalItemsComponent(Action<SmartScalableTextView> bindAction, Action clickAction)
        {
            //add the view
            var c = new TotalItemsHeaderComponentView(Context);
            headerComponentsLayout.AddView(c, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent, 1f));

            //bind data
            if (bindAction != null)
            {
                bindAction(c.counterTextView);
            }

            //setup click actions
            if (clickAction != null)
            {
                safeClickImposer.Impose(c, clickAction);
            }
        }

        private void generateBagsComponent(Action<SmartScalableTextView> bindAction, Action clickAction)
        {
            //add the view
            var c = new ShoppingBagsHeaderComponentView(Context);
            headerComponentsLayout.AddView(c, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent, 1f));

            //bind data
            if (bindAction != null)
            {
                bindAction(c.bagsCounterTextView);
            }

            //setup click actions
            if (clickAction != null)
            {
                safeClickImposer.Impose(c, clickAction);
            }
        }

        /// <summary>
        /// Sizes are given in dp and converted to pixels. With the defaults, the menu area is 60dp
        /// wide and the image has 15dp side and 18dp top and bottom margins. It returns early
        /// before init has found menuLayout.
        /// </summary>
        public void RefreshMenuButton(int menuViewWidthDp = 60, int horizontalMarginDp = 15, int verticalMarginDp = 18)
        {
            if (_v == null || menuLayout == null)
            {
                return;
            }

            var menu = _v.GetMenuControlResource();
            if(menu == null)
            {
                // A null resource hides the whole menu area, and the method returns before any
                // image or size is set.
                menuLayout.Visibility = ViewStates.Gone;
                return;
            }

            // The resource name is lowercased to match Android drawable names, so "Menu_Back"
            // looks up drawable "menu_back". Android returns 0 for a name it cannot find.
            var menuResId = Resources.GetIdentifier(menu.ToLower(), "drawable", Context.PackageName);
            menuImage.SetImageResource(menuResId);

            var layoutMargins = menuImage.LayoutParameters as ViewGroup.MarginLayoutParams;
            var horizontalMargin = DpiToPixelConverter.Convert(horizontalMarginDp);
            var verticalMargin = DpiToPixelConverter.Convert(verticalMarginDp);
            layoutMargins.SetMargins(horizontalMargin, verticalMargin, horizontalMargin, verticalMargin);
            // The layout parameters are reassigned after editing so the view takes the new margins
            // and width.
            menuImage.LayoutParameters = layoutMargins;

            var menuLayoutParams = menuLayout.LayoutParameters;
            menuLayoutParams.Width = DpiToPixelConverter.Convert(menuViewWidthDp);
            menuLayout.LayoutParameters = menuLayoutParams;
        }

        public void RefreshSeparators()
        {
            if (_v == null || backSeparator == null)
            {
                return;
            }

            // Both separators always share one visibility, taken from the delegate. Only
            // backSeparator is checked before use.
            ViewStates state = (_v.ShouldShowSeparators()) ? ViewStates.Visible : ViewStates.Gone;
            backSeparator.Visibility = state;
            menuSeparator.Visibility = state;
        }

        public void ReloadHeaderComponents()
        {
            // This needs headerComponentsLayout, which init finds, and setupHeaderComponents reads
            // _v without a null check. Callers must therefore call this only after attachment and
            // with a view delegate set.
            headerComponentsLayout.RemoveAllViews();
            setupHeaderComponents();
        }
    }
}
