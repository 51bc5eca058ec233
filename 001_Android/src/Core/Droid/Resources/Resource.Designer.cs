#pragma warning disable 1591

namespace com.mivalin.android.core
{
    /// <summary>
    ///  Resource File
    /// </summary>
	public partial class Resource
	{
		public partial class Attribute
		{
			
			// aapt resource value: 0x7f030000
			public static int arrowImageColor = 2130903040;
			
			// aapt resource value: 0x7f030001
			public static int arrowImageSize = 2130903041;
			
			// aapt resource value: 0x7f030002
			public static int backgroundColor = 2130903042;
			
			// aapt resource value: 0x7f030003
			public static int bold = 2130903043;
			
			// aapt resource value: 0x7f030004
			public static int borderColor = 2130903044;
			
			// aapt resource value: 0x7f030005
			public static int borderWidth = 2130903045;
			
			// aapt resource value: 0x7f030006
			public static int checkBoxColor = 2130903046;
			
			// aapt resource value: 0x7f030007
			public static int decimalScale = 2130903047;
			
			// aapt resource value: 0x7f030008
			public static int dividerColor = 2130903048;
			
			// aapt resource value: 0x7f030009
			public static int dropdownBackgroundColor = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public static int dropdownBorderColor = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public static int dropdownItemHeight = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public static int dropdownItemTextColor = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public static int dropdownItemTextSize = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public static int dropdownVerticalOffset = 2130903054;
			
			// aapt resource value: 0x7f030010
			public static int editableTextColor = 2130903056;
			
			// aapt resource value: 0x7f03000f
			public static int editTextSize = 2130903055;
			
			// aapt resource value: 0x7f030011
			public static int hint = 2130903057;
			
			// aapt resource value: 0x7f030012
			public static int hintTextColor = 2130903058;
			
			// aapt resource value: 0x7f030013
			public static int hintTextSize = 2130903059;
			
			// aapt resource value: 0x7f030014
			public static int key = 2130903060;
			
			// aapt resource value: 0x7f030015
			public static int maxTextSize = 2130903061;
			
			// aapt resource value: 0x7f030016
			public static int minFontScale = 2130903062;
			
			// aapt resource value: 0x7f030017
			public static int placeHolderKey = 2130903063;
			
			// aapt resource value: 0x7f030018
			public static int postfix = 2130903064;
			
			// aapt resource value: 0x7f030019
			public static int prefix = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public static int radius = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public static int resizeDecimal = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public static int resizeFromLength = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public static int reverseHorizontalDirection = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public static int selectedItemTextColor = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public static int selectedItemTextSize = 2130903071;
			
			// aapt resource value: 0x7f030020
			public static int showBorder = 2130903072;
			
			// aapt resource value: 0x7f030021
			public static int showDivider = 2130903073;
			
			// aapt resource value: 0x7f030022
			public static int symbolScale = 2130903074;
			
			// aapt resource value: 0x7f030023
			public static int textColor = 2130903075;
			
			// aapt resource value: 0x7f030024
			public static int textColorChecked = 2130903076;
			
			// aapt resource value: 0x7f030025
			public static int textOff = 2130903077;
			
			// aapt resource value: 0x7f030026
			public static int textOn = 2130903078;
			
			// aapt resource value: 0x7f030027
			public static int textSize = 2130903079;
			
			// aapt resource value: 0x7f030028
			public static int toggleCheckedBackgroundColor = 2130903080;
			
			// aapt resource value: 0x7f030029
			public static int valueToIgnorePostfix = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public static int waveColor = 2130903082;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Color
		{
			
			// aapt resource value: 0x7f050015
			public static int adminStatusTrustLabelBg_average = 2131034133;
			
			// aapt resource value: 0x7f050016
			public static int adminStatusTrustLabelBg_excellent = 2131034134;
			
			// aapt resource value: 0x7f050017
			public static int adminStatusTrustLabelBg_good = 2131034135;
			
			// aapt resource value: 0x7f050018
			public static int adminStatusTrustLabelBg_newuser = 2131034136;
			
			// aapt resource value: 0x7f050019
			public static int adminStatusTrustLabelBg_poor = 2131034137;
			
			// aapt resource value: 0x7f05001a
			public static int adminStatusTrustLabelBg_tracked = 2131034138;
			
			// aapt resource value: 0x7f05001b
			public static int adminStatusTrustLabelText_average = 2131034139;
			
			// aapt resource value: 0x7f05001c
			public static int adminStatusTrustLabelText_excellent = 2131034140;
			
			// aapt resource value: 0x7f05001d
			public static int adminStatusTrustLabelText_good = 2131034141;
			
			// aapt resource value: 0x7f05001e
			public static int adminStatusTrustLabelText_newuser = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public static int adminStatusTrustLabelText_poor = 2131034143;
			
			// aapt resource value: 0x7f050020
			public static int adminStatusTrustLabelText_tracked = 2131034144;
			
			// aapt resource value: 0x7f050021
			public static int bluetoothChooserRowConnectingTextColor = 2131034145;
			
			// aapt resource value: 0x7f050022
			public static int bluetoothChooserRowFailedTextColor = 2131034146;
			
			// aapt resource value: 0x7f050023
			public static int bluetoothChooserRowIconColor = 2131034147;
			
			// aapt resource value: 0x7f050024
			public static int deleteItemButtonGradientEnd = 2131034148;
			
			// aapt resource value: 0x7f050025
			public static int dotsMenuEnableColor = 2131034149;
			
			// aapt resource value: 0x7f050026
			public static int errorSubtitlesColor = 2131034150;
			
			// aapt resource value: 0x7f050000
			public static int FailedVlidationIndication = 2131034112;
			
			// aapt resource value: 0x7f050001
			public static int FailedVlidationIndicationBorder = 2131034113;
			
			// aapt resource value: 0x7f050002
			public static int FilterButtonDeselectedColor = 2131034114;
			
			// aapt resource value: 0x7f050003
			public static int FilterButtonSelectedColor = 2131034115;
			
			// aapt resource value: 0x7f050004
			public static int GrayedOut = 2131034116;
			
			// aapt resource value: 0x7f050027
			public static int itemErrorCloudImageColor = 2131034151;
			
			// aapt resource value: 0x7f050028
			public static int itemRowExtraInfoLabelTextColor = 2131034152;
			
			// aapt resource value: 0x7f050029
			public static int mainColor = 2131034153;
			
			// aapt resource value: 0x7f050005
			public static int MainItemsMinusAndPlusButtonsColor = 2131034117;
			
			// aapt resource value: 0x7f05002a
			public static int manualBarcodeButtonColorDisabled = 2131034154;
			
			// aapt resource value: 0x7f05002b
			public static int manualBarcodeChosenCellColor = 2131034155;
			
			// aapt resource value: 0x7f050006
			public static int MultipleCartsRowHighlightColor = 2131034118;
			
			// aapt resource value: 0x7f050007
			public static int MultipleCartsRowRegularColor = 2131034119;
			
			// aapt resource value: 0x7f050008
			public static int OrderActiveIndicationBorder = 2131034120;
			
			// aapt resource value: 0x7f050009
			public static int OrderFinishedIndicationBorder = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public static int OrderLockedIndication = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public static int OrderLockedIndicationBorder = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public static int OrderPaidIndicationBorder = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public static int OrderPendingPaymentIndication = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public static int OrderPendingPaymentIndicationBorder = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public static int OrderStatusNotReliableTextColor = 2131034127;
			
			// aapt resource value: 0x7f050010
			public static int OrderValidatedIndication = 2131034128;
			
			// aapt resource value: 0x7f050011
			public static int OrderValidatedIndicationBorder = 2131034129;
			
			// aapt resource value: 0x7f050012
			public static int OverridePriceUnderlayButtonColor = 2131034130;
			
			// aapt resource value: 0x7f050013
			public static int PendingAprrovalIndicationBorder = 2131034131;
			
			// aapt resource value: 0x7f05002c
			public static int samplingCartDoneButtonBackgound = 2131034156;
			
			// aapt resource value: 0x7f05002d
			public static int samplingItemBarcodeColor = 2131034157;
			
			// aapt resource value: 0x7f05002e
			public static int samplingItemCellInfoColor = 2131034158;
			
			// aapt resource value: 0x7f05002f
			public static int samplingItemCellTextColor = 2131034159;
			
			// aapt resource value: 0x7f050030
			public static int samplingOutlierColor = 2131034160;
			
			// aapt resource value: 0x7f050031
			public static int scaleConnectionError = 2131034161;
			
			// aapt resource value: 0x7f050032
			public static int scaleWeightTextColor = 2131034162;
			
			// aapt resource value: 0x7f050033
			public static int scanAnimationColor = 2131034163;
			
			// aapt resource value: 0x7f050034
			public static int splitBillDisabledButtonTextColor = 2131034164;
			
			// aapt resource value: 0x7f050035
			public static int splitBillEnabledButtonTextColor = 2131034165;
			
			// aapt resource value: 0x7f050036
			public static int storeInstructionImageColor = 2131034166;
			
			// aapt resource value: 0x7f050037
			public static int tagtext = 2131034167;
			
			// aapt resource value: 0x7f050038
			public static int toggleBackgroundColor = 2131034168;
			
			// aapt resource value: 0x7f050039
			public static int toggleBorderColor = 2131034169;
			
			// aapt resource value: 0x7f05003a
			public static int toggleCheckedBackgroundColor = 2131034170;
			
			// aapt resource value: 0x7f05003b
			public static int toggleCheckedTextColor = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public static int toggleTextColor = 2131034172;
			
			// aapt resource value: 0x7f05003d
			public static int unapprovedInterventionDisableTextColor = 2131034173;
			
			// aapt resource value: 0x7f05003e
			public static int unapprovedInterventionTextColor = 2131034174;
			
			// aapt resource value: 0x7f050014
			public static int VerifyingCartLoadingColor = 2131034132;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Dimension
		{
			
			// aapt resource value: 0x7f060002
			public static int dotsMenuItemIconSize = 2131099650;
			
			// aapt resource value: 0x7f060003
			public static int dotsMenuItemMargin = 2131099651;
			
			// aapt resource value: 0x7f060004
			public static int dotsMenuItemTextSize = 2131099652;
			
			// aapt resource value: 0x7f060005
			public static int eulaBottomButtonsHeight = 2131099653;
			
			// aapt resource value: 0x7f060006
			public static int eulaTitleTextSize = 2131099654;
			
			// aapt resource value: 0x7f060007
			public static int eulaTopHeight = 2131099655;
			
			// aapt resource value: 0x7f060000
			public static int MenuSpinnerCellHeight = 2131099648;
			
			// aapt resource value: 0x7f060001
			public static int MenuSpinnerCellPadding = 2131099649;
			
			// aapt resource value: 0x7f060008
			public static int navbarTotaltemsInCartText = 2131099656;
			
			// aapt resource value: 0x7f060009
			public static int textToggleBorderWidth = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public static int textToggleRadius = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public static int toggleTextSize = 2131099659;
			
			// aapt resource value: 0x7f06000c
			public static int unapprovedInterventionMargin = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public static int validationOverrideCellHeight = 2131099661;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f070000
			public static int Add_Product = 2131165184;
			
			// aapt resource value: 0x7f070011
			public static int admin_order_active_background = 2131165201;
			
			// aapt resource value: 0x7f070012
			public static int admin_order_cancelled_background = 2131165202;
			
			// aapt resource value: 0x7f070013
			public static int admin_order_cell_cancelled_icon = 2131165203;
			
			// aapt resource value: 0x7f070014
			public static int admin_order_cell_failed_validation_icon = 2131165204;
			
			// aapt resource value: 0x7f070015
			public static int admin_order_cell_in_progress_icon = 2131165205;
			
			// aapt resource value: 0x7f070016
			public static int admin_order_cell_paid_icon = 2131165206;
			
			// aapt resource value: 0x7f070017
			public static int admin_order_cell_pending_approval_icon = 2131165207;
			
			// aapt resource value: 0x7f070018
			public static int admin_order_cell_pending_payment_icon = 2131165208;
			
			// aapt resource value: 0x7f070019
			public static int admin_order_cell_validated_icon = 2131165209;
			
			// aapt resource value: 0x7f07001a
			public static int admin_order_failed_background = 2131165210;
			
			// aapt resource value: 0x7f07001b
			public static int admin_order_locked_background = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public static int admin_order_paid_background = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public static int admin_order_pending_background = 2131165213;
			
			// aapt resource value: 0x7f07001e
			public static int admin_order_pending_payment_background = 2131165214;
			
			// aapt resource value: 0x7f07001f
			public static int admin_order_validated_background = 2131165215;
			
			// aapt resource value: 0x7f070009
			public static int adminOrderActiveIndication = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public static int adminOrderFailedVlidationIndication = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public static int adminOrderFinishedIndication = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public static int adminOrderLockedIndication = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public static int adminOrderPaidIndication = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public static int adminOrderPendingAprrovalIndication = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public static int adminOrderPendingPaymentIndication = 2131165199;
			
			// aapt resource value: 0x7f070010
			public static int adminOrderValidatedIndication = 2131165200;
			
			// aapt resource value: 0x7f070020
			public static int approved = 2131165216;
			
			// aapt resource value: 0x7f070021
			public static int autocomplete_textview_border = 2131165217;
			
			// aapt resource value: 0x7f070022
			public static int badge_circle_blue = 2131165218;
			
			// aapt resource value: 0x7f070023
			public static int barcode_scan_black = 2131165219;
			
			// aapt resource value: 0x7f070024
			public static int bundle_row_image = 2131165220;
			
			// aapt resource value: 0x7f070025
			public static int button_multicart_cancel_background_RTL = 2131165221;
			
			// aapt resource value: 0x7f070026
			public static int cancelXbutton = 2131165222;
			
			// aapt resource value: 0x7f070027
			public static int checkout_view_basket_icon = 2131165223;
			
			// aapt resource value: 0x7f070028
			public static int checkout_view_cart_icon = 2131165224;
			
			// aapt resource value: 0x7f070001
			public static int CustomUserDialogErrorButtonBackground = 2131165185;
			
			// aapt resource value: 0x7f070002
			public static int CustomUserDialogInfoButtonBackground = 2131165186;
			
			// aapt resource value: 0x7f070003
			public static int CustomUserDialogOkCancelButtonBackground = 2131165187;
			
			// aapt resource value: 0x7f070004
			public static int CustomUserDialogWarningButtonBackground = 2131165188;
			
			// aapt resource value: 0x7f070029
			public static int delete_background_layout = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public static int dialog_error = 2131165226;
			
			// aapt resource value: 0x7f070005
			public static int EditOrderIcon = 2131165189;
			
			// aapt resource value: 0x7f07002b
			public static int ewps_attendant_image = 2131165227;
			
			// aapt resource value: 0x7f07002c
			public static int ewps_clickable_try_again_button = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public static int ewps_grey_try_again_button = 2131165229;
			
			// aapt resource value: 0x7f07002e
			public static int ewps_scale_over_weight_image = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public static int ewps_scale_under_weight_image = 2131165231;
			
			// aapt resource value: 0x7f070030
			public static int ic_basket = 2131165232;
			
			// aapt resource value: 0x7f070031
			public static int ic_cart = 2131165233;
			
			// aapt resource value: 0x7f070032
			public static int ic_lock = 2131165234;
			
			// aapt resource value: 0x7f070033
			public static int ic_post = 2131165235;
			
			// aapt resource value: 0x7f070034
			public static int ic_reset_scale = 2131165236;
			
			// aapt resource value: 0x7f070035
			public static int ic_unlock = 2131165237;
			
			// aapt resource value: 0x7f070036
			public static int image_missing2 = 2131165238;
			
			// aapt resource value: 0x7f070037
			public static int info = 2131165239;
			
			// aapt resource value: 0x7f070038
			public static int intervention_attendant_image = 2131165240;
			
			// aapt resource value: 0x7f070039
			public static int intervention_overlay_background = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public static int itemNotReliableBackground = 2131165242;
			
			// aapt resource value: 0x7f07003b
			public static int known_item_changed_row_background = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public static int known_items_row_background = 2131165244;
			
			// aapt resource value: 0x7f07003d
			public static int layout_rounded_manual_done = 2131165245;
			
			// aapt resource value: 0x7f07003e
			public static int layout_rounded_manual_done_disabled = 2131165246;
			
			// aapt resource value: 0x7f07003f
			public static int main_menu = 2131165247;
			
			// aapt resource value: 0x7f070040
			public static int manual_barcode_background = 2131165248;
			
			// aapt resource value: 0x7f070041
			public static int menudots = 2131165249;
			
			// aapt resource value: 0x7f070042
			public static int offlineGiftCardIcon = 2131165250;
			
			// aapt resource value: 0x7f070006
			public static int OfflineMode = 2131165190;
			
			// aapt resource value: 0x7f070043
			public static int offlineScanningErrorIcon = 2131165251;
			
			// aapt resource value: 0x7f070044
			public static int ok_cancel = 2131165252;
			
			// aapt resource value: 0x7f070045
			public static int overridePriceIcon = 2131165253;
			
			// aapt resource value: 0x7f070046
			public static int push = 2131165254;
			
			// aapt resource value: 0x7f070047
			public static int question_mark_ic = 2131165255;
			
			// aapt resource value: 0x7f070048
			public static int samplingOptionManual = 2131165256;
			
			// aapt resource value: 0x7f070049
			public static int samplingOptionScale = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public static int scan_cart_view_basket_icon = 2131165258;
			
			// aapt resource value: 0x7f07004b
			public static int scan_cart_view_cart_icon = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public static int scan_cart_view_multi_cart_types_icon = 2131165260;
			
			// aapt resource value: 0x7f07004d
			public static int scan_items_view_icon = 2131165261;
			
			// aapt resource value: 0x7f07004e
			public static int scan_multiple_view_basket_icon = 2131165262;
			
			// aapt resource value: 0x7f07004f
			public static int scan_multiple_view_cart_icon = 2131165263;
			
			// aapt resource value: 0x7f070050
			public static int sortSubmenu = 2131165264;
			
			// aapt resource value: 0x7f070051
			public static int spinnerStyleDrawable = 2131165265;
			
			// aapt resource value: 0x7f070052
			public static int splash = 2131165266;
			
			// aapt resource value: 0x7f070053
			public static int square_black_background = 2131165267;
			
			// aapt resource value: 0x7f070054
			public static int square_colored_background = 2131165268;
			
			// aapt resource value: 0x7f070007
			public static int SwapDeviceIcon = 2131165191;
			
			// aapt resource value: 0x7f070008
			public static int TrashCanSmall = 2131165192;
			
			// aapt resource value: 0x7f070055
			public static int user_dialog_greyed_button_background = 2131165269;
			
			// aapt resource value: 0x7f070058
			public static int validation_override_background = 2131165272;
			
			// aapt resource value: 0x7f070059
			public static int validation_override_clickable_next_btn = 2131165273;
			
			// aapt resource value: 0x7f07005a
			public static int validation_override_grey_next_btn = 2131165274;
			
			// aapt resource value: 0x7f07005b
			public static int validation_override_reason_selected_circle = 2131165275;
			
			// aapt resource value: 0x7f07005c
			public static int validation_override_reasons_blank_circle = 2131165276;
			
			// aapt resource value: 0x7f07005d
			public static int validation_override_selected_background = 2131165277;
			
			// aapt resource value: 0x7f070056
			public static int validationSuccess = 2131165270;
			
			// aapt resource value: 0x7f070057
			public static int validationSuccessBackground = 2131165271;
			
			// aapt resource value: 0x7f07005e
			public static int warning = 2131165278;
			
			// aapt resource value: 0x7f07005f
			public static int warningIcon = 2131165279;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f080004
			public static int actionButton = 2131230724;
			
			// aapt resource value: 0x7f080006
			public static int activeOrdersTextView = 2131230726;
			
			// aapt resource value: 0x7f080005
			public static int activeOrderTextView = 2131230725;
			
			// aapt resource value: 0x7f080007
			public static int addButton = 2131230727;
			
			// aapt resource value: 0x7f080008
			public static int addRemoveButton = 2131230728;
			
			// aapt resource value: 0x7f080009
			public static int addSampleButton = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public static int addSampleEditText = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public static int addSampleLayout = 2131230731;
			
			// aapt resource value: 0x7f080018
			public static int admin_order_status_background = 2131230744;
			
			// aapt resource value: 0x7f08000c
			public static int adminInterventionBackground = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public static int adminInterventionItemsRV = 2131230733;
			
			// aapt resource value: 0x7f08000f
			public static int adminLoginButton = 2131230735;
			
			// aapt resource value: 0x7f08000e
			public static int adminLogOutButton = 2131230734;
			
			// aapt resource value: 0x7f080010
			public static int adminOrderBottomTV = 2131230736;
			
			// aapt resource value: 0x7f080011
			public static int adminOrderCellIcon = 2131230737;
			
			// aapt resource value: 0x7f080012
			public static int adminOrderDarkView = 2131230738;
			
			// aapt resource value: 0x7f080013
			public static int adminOrderIntverventionsRV = 2131230739;
			
			// aapt resource value: 0x7f080014
			public static int adminOrderRV = 2131230740;
			
			// aapt resource value: 0x7f080016
			public static int adminOrderTotalPriceTV = 2131230742;
			
			// aapt resource value: 0x7f080015
			public static int adminOrderTV = 2131230741;
			
			// aapt resource value: 0x7f080017
			public static int adminTitleItemCountTV = 2131230743;
			
			// aapt resource value: 0x7f08001a
			public static int appbar = 2131230746;
			
			// aapt resource value: 0x7f08001b
			public static int approveButton = 2131230747;
			
			// aapt resource value: 0x7f08001c
			public static int approved = 2131230748;
			
			// aapt resource value: 0x7f080019
			public static int appVersionTextView = 2131230745;
			
			// aapt resource value: 0x7f08001d
			public static int arrowIV = 2131230749;
			
			// aapt resource value: 0x7f08001e
			public static int attendantImageContainer = 2131230750;
			
			// aapt resource value: 0x7f08001f
			public static int autoCompleteEditText = 2131230751;
			
			// aapt resource value: 0x7f080020
			public static int autocompleteTextView = 2131230752;
			
			// aapt resource value: 0x7f080021
			public static int avgWeightTextView = 2131230753;
			
			// aapt resource value: 0x7f080022
			public static int avgWeightTitle = 2131230754;
			
			// aapt resource value: 0x7f080023
			public static int avgWeightTv = 2131230755;
			
			// aapt resource value: 0x7f080025
			public static int backgroundView = 2131230757;
			
			// aapt resource value: 0x7f080024
			public static int backLayout = 2131230756;
			
			// aapt resource value: 0x7f080000
			public static int BagsDoneButton = 2131230720;
			
			// aapt resource value: 0x7f080001
			public static int BagsListView = 2131230721;
			
			// aapt resource value: 0x7f080026
			public static int barcodeImageView = 2131230758;
			
			// aapt resource value: 0x7f080027
			public static int barcodeLayout = 2131230759;
			
			// aapt resource value: 0x7f080028
			public static int barcodeTextView = 2131230760;
			
			// aapt resource value: 0x7f080029
			public static int basketTypeButton = 2131230761;
			
			// aapt resource value: 0x7f08002a
			public static int billSplitLayout = 2131230762;
			
			// aapt resource value: 0x7f08002b
			public static int bottomLayout = 2131230763;
			
			// aapt resource value: 0x7f08002c
			public static int bottomLinearLayout = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public static int bundledItemsQuantity = 2131230765;
			
			// aapt resource value: 0x7f08002e
			public static int buttonOff = 2131230766;
			
			// aapt resource value: 0x7f08002f
			public static int buttonOn = 2131230767;
			
			// aapt resource value: 0x7f080030
			public static int buttonsLayout = 2131230768;
			
			// aapt resource value: 0x7f080031
			public static int byobBannerImageView = 2131230769;
			
			// aapt resource value: 0x7f080032
			public static int byobBannerSubTitle = 2131230770;
			
			// aapt resource value: 0x7f080033
			public static int byobBannerTitle = 2131230771;
			
			// aapt resource value: 0x7f080034
			public static int byobCancelButton = 2131230772;
			
			// aapt resource value: 0x7f080035
			public static int byobDoneButton = 2131230773;
			
			// aapt resource value: 0x7f080036
			public static int byobRecyclerView = 2131230774;
			
			// aapt resource value: 0x7f080037
			public static int byobRowBackground = 2131230775;
			
			// aapt resource value: 0x7f080038
			public static int cacnelButton = 2131230776;
			
			// aapt resource value: 0x7f080039
			public static int cancelButton = 2131230777;
			
			// aapt resource value: 0x7f08003a
			public static int cartIdContainer = 2131230778;
			
			// aapt resource value: 0x7f08003b
			public static int cartIdTV = 2131230779;
			
			// aapt resource value: 0x7f08003c
			public static int cartImage = 2131230780;
			
			// aapt resource value: 0x7f08003d
			public static int cartImageContainer = 2131230781;
			
			// aapt resource value: 0x7f08003e
			public static int cartRemoveButton = 2131230782;
			
			// aapt resource value: 0x7f080041
			public static int cartsRecyclerView = 2131230785;
			
			// aapt resource value: 0x7f08003f
			public static int cartTypeButton = 2131230783;
			
			// aapt resource value: 0x7f080040
			public static int cartTypeLayout = 2131230784;
			
			// aapt resource value: 0x7f080042
			public static int centerView = 2131230786;
			
			// aapt resource value: 0x7f080043
			public static int changeButton = 2131230787;
			
			// aapt resource value: 0x7f08004b
			public static int changePassword_invalidPassword = 2131230795;
			
			// aapt resource value: 0x7f08004c
			public static int changePassword_mismatch = 2131230796;
			
			// aapt resource value: 0x7f080045
			public static int changePasswordExistingET = 2131230789;
			
			// aapt resource value: 0x7f080046
			public static int changePasswordExistingTV = 2131230790;
			
			// aapt resource value: 0x7f080047
			public static int changePasswordNewPassET = 2131230791;
			
			// aapt resource value: 0x7f080044
			public static int changePAsswordNewPassInvalid = 2131230788;
			
			// aapt resource value: 0x7f080048
			public static int changePasswordNewPassTV = 2131230792;
			
			// aapt resource value: 0x7f080049
			public static int changePasswordRepeatET = 2131230793;
			
			// aapt resource value: 0x7f08004a
			public static int changePasswordRepeatTV = 2131230794;
			
			// aapt resource value: 0x7f08004d
			public static int checkBox = 2131230797;
			
			// aapt resource value: 0x7f08004e
			public static int checkbox = 2131230798;
			
			// aapt resource value: 0x7f08004f
			public static int checkingApproval = 2131230799;
			
			// aapt resource value: 0x7f080050
			public static int checkmarkView = 2131230800;
			
			// aapt resource value: 0x7f080051
			public static int checkoutButton = 2131230801;
			
			// aapt resource value: 0x7f080052
			public static int checkoutLayout = 2131230802;
			
			// aapt resource value: 0x7f080053
			public static int chkState = 2131230803;
			
			// aapt resource value: 0x7f080054
			public static int chooseOptionListView = 2131230804;
			
			// aapt resource value: 0x7f080055
			public static int clearSearchButton = 2131230805;
			
			// aapt resource value: 0x7f080056
			public static int clearTextButton = 2131230806;
			
			// aapt resource value: 0x7f080057
			public static int closeButton = 2131230807;
			
			// aapt resource value: 0x7f080058
			public static int confirmButton = 2131230808;
			
			// aapt resource value: 0x7f080059
			public static int constraintLayout1 = 2131230809;
			
			// aapt resource value: 0x7f08005a
			public static int containerLayout = 2131230810;
			
			// aapt resource value: 0x7f08005b
			public static int contentLayout = 2131230811;
			
			// aapt resource value: 0x7f08005c
			public static int continueButton = 2131230812;
			
			// aapt resource value: 0x7f08005d
			public static int coordinatorLayout = 2131230813;
			
			// aapt resource value: 0x7f08005e
			public static int costomerTrustLevelLayout = 2131230814;
			
			// aapt resource value: 0x7f08005f
			public static int currencyTextView = 2131230815;
			
			// aapt resource value: 0x7f080060
			public static int currentPriceTitleTextView = 2131230816;
			
			// aapt resource value: 0x7f080061
			public static int currentPriceValueTextView = 2131230817;
			
			// aapt resource value: 0x7f080062
			public static int currentWeightLayout = 2131230818;
			
			// aapt resource value: 0x7f080063
			public static int currentWeightTextView = 2131230819;
			
			// aapt resource value: 0x7f080064
			public static int currentWeightValueTextView = 2131230820;
			
			// aapt resource value: 0x7f080065
			public static int customerTrustLevelTextView = 2131230821;
			
			// aapt resource value: 0x7f080066
			public static int customerTrustLevelTitleTextView = 2131230822;
			
			// aapt resource value: 0x7f080067
			public static int customerTrustLevelValueTextView = 2131230823;
			
			// aapt resource value: 0x7f080068
			public static int deleteButton = 2131230824;
			
			// aapt resource value: 0x7f080069
			public static int departmentLayout = 2131230825;
			
			// aapt resource value: 0x7f08006a
			public static int departmentTextView = 2131230826;
			
			// aapt resource value: 0x7f08006b
			public static int descriptionTextView = 2131230827;
			
			// aapt resource value: 0x7f08006c
			public static int descriptionView = 2131230828;
			
			// aapt resource value: 0x7f08006d
			public static int detailsTextView = 2131230829;
			
			// aapt resource value: 0x7f08006e
			public static int deviceIcon = 2131230830;
			
			// aapt resource value: 0x7f08006f
			public static int dialogCancelButton = 2131230831;
			
			// aapt resource value: 0x7f080070
			public static int dialogCnacelButton = 2131230832;
			
			// aapt resource value: 0x7f080071
			public static int dialogErrorCodeTV = 2131230833;
			
			// aapt resource value: 0x7f080072
			public static int dialogImageView = 2131230834;
			
			// aapt resource value: 0x7f080073
			public static int dialogOkButton = 2131230835;
			
			// aapt resource value: 0x7f080074
			public static int discount = 2131230836;
			
			// aapt resource value: 0x7f080075
			public static int discountLayout = 2131230837;
			
			// aapt resource value: 0x7f080076
			public static int doneButton = 2131230838;
			
			// aapt resource value: 0x7f080077
			public static int doneTextView = 2131230839;
			
			// aapt resource value: 0x7f080078
			public static int dotsMenuListView = 2131230840;
			
			// aapt resource value: 0x7f080079
			public static int drawer_layout = 2131230841;
			
			// aapt resource value: 0x7f08007a
			public static int dropdownArrowImageView = 2131230842;
			
			// aapt resource value: 0x7f08007b
			public static int dropdownView = 2131230843;
			
			// aapt resource value: 0x7f08007c
			public static int dummyView0 = 2131230844;
			
			// aapt resource value: 0x7f08007d
			public static int dummyView1 = 2131230845;
			
			// aapt resource value: 0x7f08007e
			public static int dummyView2 = 2131230846;
			
			// aapt resource value: 0x7f08007f
			public static int errorItemDtoDescription = 2131230847;
			
			// aapt resource value: 0x7f080080
			public static int errorItemDtoImage = 2131230848;
			
			// aapt resource value: 0x7f080081
			public static int errorOfflineListView = 2131230849;
			
			// aapt resource value: 0x7f080082
			public static int errorTextView = 2131230850;
			
			// aapt resource value: 0x7f080083
			public static int eulaCloseBtn = 2131230851;
			
			// aapt resource value: 0x7f080084
			public static int eulaReadOnlyWebView = 2131230852;
			
			// aapt resource value: 0x7f080085
			public static int eulaTitle = 2131230853;
			
			// aapt resource value: 0x7f080086
			public static int ewpsAndGuessHeader = 2131230854;
			
			// aapt resource value: 0x7f080087
			public static int ewpsHeaderLayout = 2131230855;
			
			// aapt resource value: 0x7f080088
			public static int exitButton = 2131230856;
			
			// aapt resource value: 0x7f080089
			public static int extraInfoTextView = 2131230857;
			
			// aapt resource value: 0x7f08008a
			public static int failedValidationTextView = 2131230858;
			
			// aapt resource value: 0x7f08008b
			public static int feedbackSentTextView = 2131230859;
			
			// aapt resource value: 0x7f08008c
			public static int filterImageContainer = 2131230860;
			
			// aapt resource value: 0x7f08008d
			public static int filterImageView = 2131230861;
			
			// aapt resource value: 0x7f08008e
			public static int filterRecyclerView = 2131230862;
			
			// aapt resource value: 0x7f08008f
			public static int filterRelativeLayout = 2131230863;
			
			// aapt resource value: 0x7f080090
			public static int firstImageView = 2131230864;
			
			// aapt resource value: 0x7f080091
			public static int floatingActionButton = 2131230865;
			
			// aapt resource value: 0x7f080092
			public static int floatingButtonSubmenu = 2131230866;
			
			// aapt resource value: 0x7f080093
			public static int fourthImageView = 2131230867;
			
			// aapt resource value: 0x7f080094
			public static int fragmentLayout = 2131230868;
			
			// aapt resource value: 0x7f080095
			public static int giftCardCancelBtn = 2131230869;
			
			// aapt resource value: 0x7f080096
			public static int giftCardInstructionsTextView = 2131230870;
			
			// aapt resource value: 0x7f080097
			public static int giftCardScanArea = 2131230871;
			
			// aapt resource value: 0x7f080098
			public static int giftCardTitleTextView = 2131230872;
			
			// aapt resource value: 0x7f080099
			public static int guessedItemsRecyclerView = 2131230873;
			
			// aapt resource value: 0x7f08009a
			public static int headerBackSeparator = 2131230874;
			
			// aapt resource value: 0x7f08009b
			public static int headerBackText = 2131230875;
			
			// aapt resource value: 0x7f08009c
			public static int headerComponentsLinearLayout = 2131230876;
			
			// aapt resource value: 0x7f08009d
			public static int headerLayout = 2131230877;
			
			// aapt resource value: 0x7f08009e
			public static int headerMenuImage = 2131230878;
			
			// aapt resource value: 0x7f08009f
			public static int headerMenuSeparator = 2131230879;
			
			// aapt resource value: 0x7f0800a0
			public static int headerTotalBagsTextView = 2131230880;
			
			// aapt resource value: 0x7f0800a1
			public static int headerTotalItemsCartImageView = 2131230881;
			
			// aapt resource value: 0x7f0800a2
			public static int headerTotalItemsTextView = 2131230882;
			
			// aapt resource value: 0x7f0800a3
			public static int historicalTransactionAmount = 2131230883;
			
			// aapt resource value: 0x7f0800a4
			public static int historicalTransactionDate = 2131230884;
			
			// aapt resource value: 0x7f0800a5
			public static int historicalTransactionId = 2131230885;
			
			// aapt resource value: 0x7f0800a6
			public static int hud_background = 2131230886;
			
			// aapt resource value: 0x7f0800a7
			public static int hud_container = 2131230887;
			
			// aapt resource value: 0x7f0800a8
			public static int hud_progressBar = 2131230888;
			
			// aapt resource value: 0x7f0800a9
			public static int hud_title = 2131230889;
			
			// aapt resource value: 0x7f0800aa
			public static int iconImageView = 2131230890;
			
			// aapt resource value: 0x7f0800ab
			public static int infoTextView = 2131230891;
			
			// aapt resource value: 0x7f0800ac
			public static int instructionImageView = 2131230892;
			
			// aapt resource value: 0x7f0800ae
			public static int instructionsTextView = 2131230894;
			
			// aapt resource value: 0x7f0800ad
			public static int instructionTextView = 2131230893;
			
			// aapt resource value: 0x7f0800b8
			public static int intervention_age_buttons = 2131230904;
			
			// aapt resource value: 0x7f0800b9
			public static int intervention_age_noBT = 2131230905;
			
			// aapt resource value: 0x7f0800ba
			public static int intervention_age_yesBT = 2131230906;
			
			// aapt resource value: 0x7f0800bb
			public static int intervention_overlay = 2131230907;
			
			// aapt resource value: 0x7f0800af
			public static int interventionBTLayout = 2131230895;
			
			// aapt resource value: 0x7f0800b0
			public static int interventionButton = 2131230896;
			
			// aapt resource value: 0x7f0800b1
			public static int interventionIcon = 2131230897;
			
			// aapt resource value: 0x7f0800b2
			public static int interventionNumberTV = 2131230898;
			
			// aapt resource value: 0x7f0800b3
			public static int interventionSubTitle = 2131230899;
			
			// aapt resource value: 0x7f0800b4
			public static int interventionTitle = 2131230900;
			
			// aapt resource value: 0x7f0800b5
			public static int interventionTopButton = 2131230901;
			
			// aapt resource value: 0x7f0800b6
			public static int interventionTopText = 2131230902;
			
			// aapt resource value: 0x7f0800b7
			public static int interventionTopTitle = 2131230903;
			
			// aapt resource value: 0x7f0800bc
			public static int inteventionOverlayContent = 2131230908;
			
			// aapt resource value: 0x7f0800bd
			public static int invalidIpTextView = 2131230909;
			
			// aapt resource value: 0x7f0800be
			public static int invalidPasswordTextView = 2131230910;
			
			// aapt resource value: 0x7f0800c0
			public static int invoicepdfview = 2131230912;
			
			// aapt resource value: 0x7f0800bf
			public static int invoiceShareButton = 2131230911;
			
			// aapt resource value: 0x7f0800c1
			public static int ipEditText = 2131230913;
			
			// aapt resource value: 0x7f0800c2
			public static int itemCountLayout = 2131230914;
			
			// aapt resource value: 0x7f0800c3
			public static int itemDecriptionTextView = 2131230915;
			
			// aapt resource value: 0x7f0800c4
			public static int itemDescription = 2131230916;
			
			// aapt resource value: 0x7f0800c5
			public static int itemDescriptionTextView = 2131230917;
			
			// aapt resource value: 0x7f0800c6
			public static int itemImage = 2131230918;
			
			// aapt resource value: 0x7f0800c7
			public static int itemImageView = 2131230919;
			
			// aapt resource value: 0x7f0800c8
			public static int itemNameTextView = 2131230920;
			
			// aapt resource value: 0x7f0800c9
			public static int itemPrice = 2131230921;
			
			// aapt resource value: 0x7f0800ca
			public static int itemPriceTextView = 2131230922;
			
			// aapt resource value: 0x7f0800cb
			public static int itemQuantity = 2131230923;
			
			// aapt resource value: 0x7f0800cc
			public static int itemReliabilityTextView = 2131230924;
			
			// aapt resource value: 0x7f0800cd
			public static int itemRowConstraintLayout = 2131230925;
			
			// aapt resource value: 0x7f0800ce
			public static int itemRowLayout = 2131230926;
			
			// aapt resource value: 0x7f0800d0
			public static int itemsRecyclerView = 2131230928;
			
			// aapt resource value: 0x7f0800d1
			public static int itemsRefreshLayout = 2131230929;
			
			// aapt resource value: 0x7f0800d2
			public static int itemsTextView = 2131230930;
			
			// aapt resource value: 0x7f0800cf
			public static int itemTotalPrice = 2131230927;
			
			// aapt resource value: 0x7f0800d3
			public static int ivItemIcon = 2131230931;
			
			// aapt resource value: 0x7f0800d4
			public static int ivItemImage2 = 2131230932;
			
			// aapt resource value: 0x7f0800d5
			public static int knownItemRowImageView = 2131230933;
			
			// aapt resource value: 0x7f0800d6
			public static int knownItemRowMinusButton = 2131230934;
			
			// aapt resource value: 0x7f0800d7
			public static int knownItemRowPlusButton = 2131230935;
			
			// aapt resource value: 0x7f0800d8
			public static int knownItemRowQuantityTextView = 2131230936;
			
			// aapt resource value: 0x7f0800d9
			public static int knownItemRowTextView = 2131230937;
			
			// aapt resource value: 0x7f0800da
			public static int linearLayout2 = 2131230938;
			
			// aapt resource value: 0x7f0800db
			public static int lvItemsList = 2131230939;
			
			// aapt resource value: 0x7f0800dc
			public static int macAddress = 2131230940;
			
			// aapt resource value: 0x7f0800dd
			public static int mainLayout = 2131230941;
			
			// aapt resource value: 0x7f0800de
			public static int mainOrderButton = 2131230942;
			
			// aapt resource value: 0x7f0800df
			public static int mainOrderTextView = 2131230943;
			
			// aapt resource value: 0x7f0800e0
			public static int mainPaymentOptionRelativeLayout = 2131230944;
			
			// aapt resource value: 0x7f0800e1
			public static int mainSamplingOptionRelativeLayout = 2131230945;
			
			// aapt resource value: 0x7f0800e2
			public static int mainView = 2131230946;
			
			// aapt resource value: 0x7f0800e3
			public static int manualBarcodeContainer = 2131230947;
			
			// aapt resource value: 0x7f0800e4
			public static int manualBarcodeEditText = 2131230948;
			
			// aapt resource value: 0x7f0800e5
			public static int manualBarcodeImageView = 2131230949;
			
			// aapt resource value: 0x7f0800e6
			public static int manualBarcodeTextView = 2131230950;
			
			// aapt resource value: 0x7f0800e7
			public static int manualButtonApproveBT = 2131230951;
			
			// aapt resource value: 0x7f0800e8
			public static int manualButtonCancelBT = 2131230952;
			
			// aapt resource value: 0x7f0800e9
			public static int manualDepartmentImageView = 2131230953;
			
			// aapt resource value: 0x7f0800ea
			public static int manualDepartmentTextView = 2131230954;
			
			// aapt resource value: 0x7f0800eb
			public static int menuLayout = 2131230955;
			
			// aapt resource value: 0x7f0800ec
			public static int menuListView = 2131230956;
			
			// aapt resource value: 0x7f0800ed
			public static int moreItemsTextView = 2131230957;
			
			// aapt resource value: 0x7f0800ee
			public static int moreThanOneCartButton = 2131230958;
			
			// aapt resource value: 0x7f0800ef
			public static int navBarLayout = 2131230959;
			
			// aapt resource value: 0x7f0800f0
			public static int navBtnLayout = 2131230960;
			
			// aapt resource value: 0x7f0800f1
			public static int newPriceTitleTextView = 2131230961;
			
			// aapt resource value: 0x7f0800f2
			public static int newPriceValueEditText = 2131230962;
			
			// aapt resource value: 0x7f0800f3
			public static int newWeightLayout = 2131230963;
			
			// aapt resource value: 0x7f0800f4
			public static int newWeightTextView = 2131230964;
			
			// aapt resource value: 0x7f0800f5
			public static int newWeightValueTextView = 2131230965;
			
			// aapt resource value: 0x7f0800f6
			public static int noCartsTV = 2131230966;
			
			// aapt resource value: 0x7f0800f7
			public static int normalNavBarLayout = 2131230967;
			
			// aapt resource value: 0x7f0800f8
			public static int numberOfItemsScanned = 2131230968;
			
			// aapt resource value: 0x7f0800f9
			public static int numberOfItemsTextView = 2131230969;
			
			// aapt resource value: 0x7f0800fa
			public static int numberTV = 2131230970;
			
			// aapt resource value: 0x7f0800fb
			public static int offlineButton = 2131230971;
			
			// aapt resource value: 0x7f0800fc
			public static int offlineView = 2131230972;
			
			// aapt resource value: 0x7f0800fd
			public static int okButton = 2131230973;
			
			// aapt resource value: 0x7f0800fe
			public static int operatorBoxListRecyclerView = 2131230974;
			
			// aapt resource value: 0x7f0800ff
			public static int orderIdTextView = 2131230975;
			
			// aapt resource value: 0x7f080100
			public static int orderListRecyclerView = 2131230976;
			
			// aapt resource value: 0x7f080101
			public static int orderScoreTitleTextView = 2131230977;
			
			// aapt resource value: 0x7f080102
			public static int orderScoreValueTextView = 2131230978;
			
			// aapt resource value: 0x7f080103
			public static int outlierImageView = 2131230979;
			
			// aapt resource value: 0x7f080104
			public static int overrideCancelBtn = 2131230980;
			
			// aapt resource value: 0x7f080105
			public static int overrideNextBtn = 2131230981;
			
			// aapt resource value: 0x7f080106
			public static int overrideOrderIdTextView = 2131230982;
			
			// aapt resource value: 0x7f080107
			public static int overrideReasonItemLayout = 2131230983;
			
			// aapt resource value: 0x7f080002
			public static int OverrideReasonTextView = 2131230722;
			
			// aapt resource value: 0x7f080108
			public static int passwordEditText = 2131230984;
			
			// aapt resource value: 0x7f080109
			public static int paymentImageView = 2131230985;
			
			// aapt resource value: 0x7f08010b
			public static int paymentOptionsCardView = 2131230987;
			
			// aapt resource value: 0x7f08010a
			public static int paymentOptionTitle = 2131230986;
			
			// aapt resource value: 0x7f08010c
			public static int perUnitTextView = 2131230988;
			
			// aapt resource value: 0x7f08010d
			public static int placeCartTextView = 2131230989;
			
			// aapt resource value: 0x7f08010e
			public static int popupBarcodeCloseBT = 2131230990;
			
			// aapt resource value: 0x7f08010f
			public static int popupBarcodeIV = 2131230991;
			
			// aapt resource value: 0x7f080110
			public static int popupBarcodeTV = 2131230992;
			
			// aapt resource value: 0x7f080111
			public static int priceEditText = 2131230993;
			
			// aapt resource value: 0x7f080112
			public static int priceOverrideTitleTextView = 2131230994;
			
			// aapt resource value: 0x7f080113
			public static int pricePerUnit = 2131230995;
			
			// aapt resource value: 0x7f080114
			public static int priceViewBackground = 2131230996;
			
			// aapt resource value: 0x7f080115
			public static int productsButton = 2131230997;
			
			// aapt resource value: 0x7f080116
			public static int progressBar = 2131230998;
			
			// aapt resource value: 0x7f080117
			public static int proxyEditText = 2131230999;
			
			// aapt resource value: 0x7f080118
			public static int pullToRefresh = 2131231000;
			
			// aapt resource value: 0x7f080119
			public static int pushReasonRowBackground = 2131231001;
			
			// aapt resource value: 0x7f08011a
			public static int qtylayout = 2131231002;
			
			// aapt resource value: 0x7f08011b
			public static int quantitySelector = 2131231003;
			
			// aapt resource value: 0x7f08011c
			public static int quantityTextView = 2131231004;
			
			// aapt resource value: 0x7f08011d
			public static int rateCardViewTitleTextView = 2131231005;
			
			// aapt resource value: 0x7f08011e
			public static int rateEditText = 2131231006;
			
			// aapt resource value: 0x7f08011f
			public static int rateFinishButton = 2131231007;
			
			// aapt resource value: 0x7f080120
			public static int rateRatingBar = 2131231008;
			
			// aapt resource value: 0x7f080121
			public static int rateTitleTextView = 2131231009;
			
			// aapt resource value: 0x7f080122
			public static int rateViewInvoiceButton = 2131231010;
			
			// aapt resource value: 0x7f080123
			public static int reacentSamples = 2131231011;
			
			// aapt resource value: 0x7f080124
			public static int reasonsRecyclerView = 2131231012;
			
			// aapt resource value: 0x7f080125
			public static int recalculating_icon = 2131231013;
			
			// aapt resource value: 0x7f080126
			public static int recalculating_textView = 2131231014;
			
			// aapt resource value: 0x7f080127
			public static int recentSamplesSeparator = 2131231015;
			
			// aapt resource value: 0x7f080128
			public static int recommendedItemsRecyclerView = 2131231016;
			
			// aapt resource value: 0x7f080129
			public static int recycler = 2131231017;
			
			// aapt resource value: 0x7f08012a
			public static int recyclerViewRelatvieLayout = 2131231018;
			
			// aapt resource value: 0x7f08012b
			public static int refreshLayout = 2131231019;
			
			// aapt resource value: 0x7f08012c
			public static int relativeLayout2 = 2131231020;
			
			// aapt resource value: 0x7f08012d
			public static int reliabilityScoreTextView = 2131231021;
			
			// aapt resource value: 0x7f08012e
			public static int removeAllCartsButton = 2131231022;
			
			// aapt resource value: 0x7f08012f
			public static int removeBtnClickableArea = 2131231023;
			
			// aapt resource value: 0x7f080130
			public static int removeButton = 2131231024;
			
			// aapt resource value: 0x7f080131
			public static int removeCartButton = 2131231025;
			
			// aapt resource value: 0x7f080132
			public static int removeCartTextView = 2131231026;
			
			// aapt resource value: 0x7f080133
			public static int rootLayout = 2131231027;
			
			// aapt resource value: 0x7f080135
			public static int row_container_layout = 2131231029;
			
			// aapt resource value: 0x7f080134
			public static int rowNumber = 2131231028;
			
			// aapt resource value: 0x7f080136
			public static int sampleImageView = 2131231030;
			
			// aapt resource value: 0x7f080137
			public static int sampleOptionTitle = 2131231031;
			
			// aapt resource value: 0x7f080139
			public static int samplesNumberTextView = 2131231033;
			
			// aapt resource value: 0x7f08013a
			public static int samplesRecyclerView = 2131231034;
			
			// aapt resource value: 0x7f08013b
			public static int samplesTextView = 2131231035;
			
			// aapt resource value: 0x7f080138
			public static int sampleTextView = 2131231032;
			
			// aapt resource value: 0x7f08013c
			public static int samplingItemsRecyclerView = 2131231036;
			
			// aapt resource value: 0x7f08013d
			public static int saveButton = 2131231037;
			
			// aapt resource value: 0x7f08013e
			public static int saveIpCheckbox = 2131231038;
			
			// aapt resource value: 0x7f08013f
			public static int scanApprovalCodeTextView = 2131231039;
			
			// aapt resource value: 0x7f080140
			public static int scanAreaLinearLayout = 2131231040;
			
			// aapt resource value: 0x7f080141
			public static int scanCartImageContainerView = 2131231041;
			
			// aapt resource value: 0x7f080142
			public static int scanCartImageView = 2131231042;
			
			// aapt resource value: 0x7f080144
			public static int scanCartsTextView = 2131231044;
			
			// aapt resource value: 0x7f080143
			public static int scanCartTextView = 2131231043;
			
			// aapt resource value: 0x7f080145
			public static int scanInstructionImage = 2131231045;
			
			// aapt resource value: 0x7f080146
			public static int scanInstructionTitle = 2131231046;
			
			// aapt resource value: 0x7f080148
			public static int scanItemsheader = 2131231048;
			
			// aapt resource value: 0x7f080147
			public static int scanItemsText = 2131231047;
			
			// aapt resource value: 0x7f080149
			public static int scannedBarcodeTextView = 2131231049;
			
			// aapt resource value: 0x7f08014a
			public static int scannedItemView = 2131231050;
			
			// aapt resource value: 0x7f08014b
			public static int searchEditText = 2131231051;
			
			// aapt resource value: 0x7f08014c
			public static int searchImageView = 2131231052;
			
			// aapt resource value: 0x7f08014d
			public static int searchNavBarLayout = 2131231053;
			
			// aapt resource value: 0x7f08014e
			public static int searchTextEdit = 2131231054;
			
			// aapt resource value: 0x7f08014f
			public static int secondImageView = 2131231055;
			
			// aapt resource value: 0x7f080150
			public static int secondOrderButton = 2131231056;
			
			// aapt resource value: 0x7f080151
			public static int secondOrderTextView = 2131231057;
			
			// aapt resource value: 0x7f080152
			public static int selectedItemTextView = 2131231058;
			
			// aapt resource value: 0x7f080153
			public static int selectionCircle = 2131231059;
			
			// aapt resource value: 0x7f080154
			public static int separatorBack = 2131231060;
			
			// aapt resource value: 0x7f080155
			public static int separatorMenu = 2131231061;
			
			// aapt resource value: 0x7f080156
			public static int separatorView = 2131231062;
			
			// aapt resource value: 0x7f080157
			public static int serverDropdownView = 2131231063;
			
			// aapt resource value: 0x7f080158
			public static int serverIpEditText = 2131231064;
			
			// aapt resource value: 0x7f080159
			public static int shadowView = 2131231065;
			
			// aapt resource value: 0x7f08015a
			public static int shareTextView = 2131231066;
			
			// aapt resource value: 0x7f08015b
			public static int shoppingCartImageView = 2131231067;
			
			// aapt resource value: 0x7f08015c
			public static int spaceView = 2131231068;
			
			// aapt resource value: 0x7f08015d
			public static int spinnerListView = 2131231069;
			
			// aapt resource value: 0x7f08015e
			public static int splashImageView = 2131231070;
			
			// aapt resource value: 0x7f08015f
			public static int splitBillButton = 2131231071;
			
			// aapt resource value: 0x7f080160
			public static int splitBillEnabledImageView = 2131231072;
			
			// aapt resource value: 0x7f080161
			public static int splitBillEnabledTextView = 2131231073;
			
			// aapt resource value: 0x7f080162
			public static int splitBillRecyclerView = 2131231074;
			
			// aapt resource value: 0x7f080163
			public static int starterTextView = 2131231075;
			
			// aapt resource value: 0x7f080164
			public static int status = 2131231076;
			
			// aapt resource value: 0x7f080165
			public static int statusButton = 2131231077;
			
			// aapt resource value: 0x7f080166
			public static int statusView = 2131231078;
			
			// aapt resource value: 0x7f080167
			public static int stdTextView = 2131231079;
			
			// aapt resource value: 0x7f080168
			public static int stdTitle = 2131231080;
			
			// aapt resource value: 0x7f080169
			public static int stdTv = 2131231081;
			
			// aapt resource value: 0x7f08016a
			public static int stickyLayout = 2131231082;
			
			// aapt resource value: 0x7f08016b
			public static int storeIconImageView = 2131231083;
			
			// aapt resource value: 0x7f08016c
			public static int storeNameRelativeLayout = 2131231084;
			
			// aapt resource value: 0x7f08016d
			public static int storeNameTextView = 2131231085;
			
			// aapt resource value: 0x7f08016e
			public static int storeSelectionRecyclerView = 2131231086;
			
			// aapt resource value: 0x7f08016f
			public static int storesRecyclerView = 2131231087;
			
			// aapt resource value: 0x7f080170
			public static int submenuAlphabeticallyTextView = 2131231088;
			
			// aapt resource value: 0x7f080171
			public static int submenuReliabilityTextView = 2131231089;
			
			// aapt resource value: 0x7f080172
			public static int submenuScanningOrderTextView = 2131231090;
			
			// aapt resource value: 0x7f080173
			public static int submenuTotalPriceTextView = 2131231091;
			
			// aapt resource value: 0x7f080174
			public static int subtitleTv = 2131231092;
			
			// aapt resource value: 0x7f080175
			public static int swipe_text_view = 2131231093;
			
			// aapt resource value: 0x7f080176
			public static int swipeable_view = 2131231094;
			
			// aapt resource value: 0x7f080177
			public static int switchInvoice = 2131231095;
			
			// aapt resource value: 0x7f080178
			public static int tabIndicator = 2131231096;
			
			// aapt resource value: 0x7f080179
			public static int tabIndicatorContainer = 2131231097;
			
			// aapt resource value: 0x7f08017a
			public static int tagIndicator = 2131231098;
			
			// aapt resource value: 0x7f08017b
			public static int tagsLayout = 2131231099;
			
			// aapt resource value: 0x7f08017c
			public static int thirdImageView = 2131231100;
			
			// aapt resource value: 0x7f08017d
			public static int titleCurrencyView = 2131231101;
			
			// aapt resource value: 0x7f08017e
			public static int titleTextView = 2131231102;
			
			// aapt resource value: 0x7f08017f
			public static int titleTv = 2131231103;
			
			// aapt resource value: 0x7f080180
			public static int toggleButton = 2131231104;
			
			// aapt resource value: 0x7f080181
			public static int toggleButton1 = 2131231105;
			
			// aapt resource value: 0x7f080182
			public static int topCardView = 2131231106;
			
			// aapt resource value: 0x7f080183
			public static int topHeader = 2131231107;
			
			// aapt resource value: 0x7f080184
			public static int topLayout = 2131231108;
			
			// aapt resource value: 0x7f080185
			public static int totalDiscountTextView = 2131231109;
			
			// aapt resource value: 0x7f080186
			public static int totalExcludeLayout = 2131231110;
			
			// aapt resource value: 0x7f080187
			public static int totalIncludeLayout = 2131231111;
			
			// aapt resource value: 0x7f080188
			public static int totalLayout = 2131231112;
			
			// aapt resource value: 0x7f080189
			public static int totalPriceTextView = 2131231113;
			
			// aapt resource value: 0x7f08018d
			public static int totalsLayout = 2131231117;
			
			// aapt resource value: 0x7f08018a
			public static int totalVatExcludedTextView = 2131231114;
			
			// aapt resource value: 0x7f08018b
			public static int totalVatIncludedTextView = 2131231115;
			
			// aapt resource value: 0x7f08018c
			public static int totalWithVATTextView = 2131231116;
			
			// aapt resource value: 0x7f08018e
			public static int tryAgainButton = 2131231118;
			
			// aapt resource value: 0x7f08018f
			public static int tvCartCounter = 2131231119;
			
			// aapt resource value: 0x7f080190
			public static int tvDeposit = 2131231120;
			
			// aapt resource value: 0x7f080191
			public static int tvDepositCurrency = 2131231121;
			
			// aapt resource value: 0x7f080192
			public static int tvDeviceName = 2131231122;
			
			// aapt resource value: 0x7f080193
			public static int tvItemName = 2131231123;
			
			// aapt resource value: 0x7f080194
			public static int tvPromo = 2131231124;
			
			// aapt resource value: 0x7f080195
			public static int tvQuantity = 2131231125;
			
			// aapt resource value: 0x7f080196
			public static int tvVsc = 2131231126;
			
			// aapt resource value: 0x7f080197
			public static int tvWeight = 2131231127;
			
			// aapt resource value: 0x7f080198
			public static int tvWeightUnit = 2131231128;
			
			// aapt resource value: 0x7f080199
			public static int unapprovedInterventionCardViewDescription = 2131231129;
			
			// aapt resource value: 0x7f08019a
			public static int unapprovedInterventionCardViewTitle = 2131231130;
			
			// aapt resource value: 0x7f08019b
			public static int unapprovedInterventionTitleTextView = 2131231131;
			
			// aapt resource value: 0x7f08019c
			public static int unitPrice = 2131231132;
			
			// aapt resource value: 0x7f08019d
			public static int unitPriceTextView = 2131231133;
			
			// aapt resource value: 0x7f08019e
			public static int unitWithVATTextView = 2131231134;
			
			// aapt resource value: 0x7f08019f
			public static int updatingTotalsTextView = 2131231135;
			
			// aapt resource value: 0x7f0801a0
			public static int validatedImageView = 2131231136;
			
			// aapt resource value: 0x7f080003
			public static int ValidationOverrideReasonsTextView = 2131230723;
			
			// aapt resource value: 0x7f0801a1
			public static int validationSuccessLayout = 2131231137;
			
			// aapt resource value: 0x7f0801a2
			public static int vatExcluded = 2131231138;
			
			// aapt resource value: 0x7f0801a3
			public static int vatIncluded = 2131231139;
			
			// aapt resource value: 0x7f0801a4
			public static int versionTextView = 2131231140;
			
			// aapt resource value: 0x7f0801a5
			public static int viewHistoricalTransactionBtn = 2131231141;
			
			// aapt resource value: 0x7f0801a6
			public static int viewItemsButton = 2131231142;
			
			// aapt resource value: 0x7f0801a7
			public static int vscTv = 2131231143;
			
			// aapt resource value: 0x7f0801a8
			public static int walletImageView = 2131231144;
			
			// aapt resource value: 0x7f0801a9
			public static int waveTitleTV = 2131231145;
			
			// aapt resource value: 0x7f0801ab
			public static int webview = 2131231147;
			
			// aapt resource value: 0x7f0801aa
			public static int webViewContainer = 2131231146;
			
			// aapt resource value: 0x7f0801ac
			public static int weight = 2131231148;
			
			// aapt resource value: 0x7f0801b2
			public static int weightedItemWeightTextView = 2131231154;
			
			// aapt resource value: 0x7f0801ad
			public static int weightEditText = 2131231149;
			
			// aapt resource value: 0x7f0801ae
			public static int weightEditTextUom = 2131231150;
			
			// aapt resource value: 0x7f0801af
			public static int weightPerUnit = 2131231151;
			
			// aapt resource value: 0x7f0801b0
			public static int weightTextView = 2131231152;
			
			// aapt resource value: 0x7f0801b1
			public static int weightUnit = 2131231153;
			
			// aapt resource value: 0x7f0801b3
			public static int wellDoneTextView = 2131231155;
			
			// aapt resource value: 0x7f085000
			public static int boxWeightLayout = 2131251200;
			
			// aapt resource value: 0x7f085001
			public static int boxWeightTitleTextView = 2131251201;
			
			// aapt resource value: 0x7f085002
			public static int getWeightBtn = 2131251202;
			
			// aapt resource value: 0x7f085003
			public static int resetScaleBtn = 2131251203;
			
			// aapt resource value: 0x7f085004
			public static int boxImageTitleTextView = 2131251204;
			
			// aapt resource value: 0x7f085005
			public static int image = 2131251205;
			// aapt resource value: 0x7f082000
			public static int itemErrorsRecyclerView = 2131238912;
			
			// aapt resource value: 0x7f082001
			public static int reasonTitleTextView = 2131238913;
			
			// aapt resource value: 0x7f082002
			public static int reasonDescriptionTextView = 2131238914;
			
			// aapt resource value: 0x7f082003
			public static int reasonImageView = 2131238915;
			
			// aapt resource value: 0x7f082004
			public static int backToOrderButton = 2131238916;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f0b0001
			public static int add_bags_layout = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public static int add_sample_view = 2131427330;
			
			// aapt resource value: 0x7f0b0006
			public static int admin_order_filter_cell = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public static int admin_order_tab_info_cell = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public static int admin_order_tab_products_row = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public static int admin_order_tab_recommended_items_cell = 2131427337;
			
			// aapt resource value: 0x7f0b000a
			public static int admin_order_tab_status_cell = 2131427338;
			
			// aapt resource value: 0x7f0b000b
			public static int admin_store_selection_row = 2131427339;
			
			// aapt resource value: 0x7f0b0003
			public static int adminDotsMenuCell = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public static int adminOrderCell = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public static int adminOrderInterventionRVCell = 2131427333;
			
			// aapt resource value: 0x7f0b000c
			public static int autocomplete_dropdown_cell = 2131427340;
			
			// aapt resource value: 0x7f0b000d
			public static int basketCalculationErrorRow = 2131427341;
			
			// aapt resource value: 0x7f0b000e
			public static int cell_sampling_option = 2131427342;
			
			// aapt resource value: 0x7f0b0013
			public static int custom_alertdialog_barcode = 2131427347;
			
			// aapt resource value: 0x7f0b0014
			public static int custom_alertdialog_combined_item_info = 2131427348;
			
			// aapt resource value: 0x7f0b0015
			public static int custom_alertdialog_item_info = 2131427349;
			
			// aapt resource value: 0x7f0b0016
			public static int custom_dialog_override_price = 2131427350;
			
			// aapt resource value: 0x7f0b0017
			public static int custom_spinner_view = 2131427351;
			
			// aapt resource value: 0x7f0b000f
			public static int customAlertDialogChangePassword = 2131427343;
			
			// aapt resource value: 0x7f0b0010
			public static int customAlertDialogNew = 2131427344;
			
			// aapt resource value: 0x7f0b0011
			public static int customUserDialogOkCancel = 2131427345;
			
			// aapt resource value: 0x7f0b0012
			public static int customUserDialogPassword = 2131427346;
			
			// aapt resource value: 0x7f0b0018
			public static int dialog_byob = 2131427352;
			
			// aapt resource value: 0x7f0b0019
			public static int dialog_choose_ip_view = 2131427353;
			
			// aapt resource value: 0x7f0b001a
			public static int dropdown_text_row = 2131427354;
			
			// aapt resource value: 0x7f0b001b
			public static int errorItemList = 2131427355;
			
			// aapt resource value: 0x7f0b001c
			public static int eula = 2131427356;
			
			// aapt resource value: 0x7f0b001d
			public static int eula_read_only = 2131427357;
			
			// aapt resource value: 0x7f0b001e
			public static int fragment_admin_order_interventions = 2131427358;
			
			// aapt resource value: 0x7f0b001f
			public static int fragment_admin_order_status = 2131427359;
			
			// aapt resource value: 0x7f0b0020
			public static int fragment_admin_order_tab_products = 2131427360;
			
			// aapt resource value: 0x7f0b0021
			public static int gift_card_validation_view = 2131427361;
			
			// aapt resource value: 0x7f0b0022
			public static int header_component_edit_cart_layout = 2131427362;
			
			// aapt resource value: 0x7f0b0023
			public static int header_component_shopping_bags_layout = 2131427363;
			
			// aapt resource value: 0x7f0b0024
			public static int header_component_text_only_layout = 2131427364;
			
			// aapt resource value: 0x7f0b0025
			public static int header_component_total_items_layout = 2131427365;
			
			// aapt resource value: 0x7f0b0026
			public static int header_layout = 2131427366;
			
			// aapt resource value: 0x7f0b0027
			public static int header_title_component_currency = 2131427367;
			
			// aapt resource value: 0x7f0b0028
			public static int header_title_component_external_totals = 2131427368;
			
			// aapt resource value: 0x7f0b0029
			public static int header_title_component_text = 2131427369;
			
			// aapt resource value: 0x7f0b002a
			public static int historical_transaction_details = 2131427370;
			
			// aapt resource value: 0x7f0b002b
			public static int hud_layout = 2131427371;
			
			// aapt resource value: 0x7f0b002c
			public static int interventionBaseCell = 2131427372;
			
			// aapt resource value: 0x7f0b002d
			public static int items_list_view_admin = 2131427373;
			
			// aapt resource value: 0x7f0b002e
			public static int items_list_view_footer = 2131427374;
			
			// aapt resource value: 0x7f0b002f
			public static int known_items_row = 2131427375;
			
			// aapt resource value: 0x7f0b0030
			public static int layout_dropdown = 2131427376;
			
			// aapt resource value: 0x7f0b0031
			public static int layout_dropdown_autocomplete = 2131427377;
			
			// aapt resource value: 0x7f0b0032
			public static int manual_barcode_department = 2131427378;
			
			// aapt resource value: 0x7f0b0033
			public static int manual_barcode_item = 2131427379;
			
			// aapt resource value: 0x7f0b0034
			public static int manual_barcode_popup_view = 2131427380;
			
			// aapt resource value: 0x7f0b0000
			public static int ManualBarcodeButton = 2131427328;
			
			// aapt resource value: 0x7f0b003b
			public static int menu_toggle_cell = 2131427387;
			
			// aapt resource value: 0x7f0b0035
			public static int menuAdminHeaderCell = 2131427381;
			
			// aapt resource value: 0x7f0b0036
			public static int menuCell = 2131427382;
			
			// aapt resource value: 0x7f0b0037
			public static int menuDropdownCell = 2131427383;
			
			// aapt resource value: 0x7f0b0038
			public static int menuItemsCell = 2131427384;
			
			// aapt resource value: 0x7f0b0039
			public static int menuSeparator = 2131427385;
			
			// aapt resource value: 0x7f0b003a
			public static int menuTransactionCell = 2131427386;
			
			// aapt resource value: 0x7f0b003c
			public static int multiple_carts_instruction_row = 2131427388;
			
			// aapt resource value: 0x7f0b003d
			public static int offline_list_error_row = 2131427389;
			
			// aapt resource value: 0x7f0b003e
			public static int operator_smartbox_item = 2131427390;
			
			// aapt resource value: 0x7f0b003f
			public static int payment_options_row = 2131427391;
			
			// aapt resource value: 0x7f0b0040
			public static int popup_bluetooth_devices = 2131427392;
			
			// aapt resource value: 0x7f0b0041
			public static int popup_bluetooth_devices_row = 2131427393;
			
			// aapt resource value: 0x7f0b0042
			public static int popup_linked_item = 2131427394;
			
			// aapt resource value: 0x7f0b0043
			public static int popup_linked_item_row = 2131427395;
			
			// aapt resource value: 0x7f0b0044
			public static int push_reason_item = 2131427396;
			
			// aapt resource value: 0x7f0b0045
			public static int recommended_items_popup = 2131427397;
			
			// aapt resource value: 0x7f0b0046
			public static int recommended_items_poup_row = 2131427398;
			
			// aapt resource value: 0x7f0b0047
			public static int recycler_view_invisible_footer = 2131427399;
			
			// aapt resource value: 0x7f0b0048
			public static int row_guessed_item = 2131427400;
			
			// aapt resource value: 0x7f0b0049
			public static int row_header_guessed_item = 2131427401;
			
			// aapt resource value: 0x7f0b004a
			public static int row_online_item_errors_scanning = 2131427402;
			
			// aapt resource value: 0x7f0b004b
			public static int row_samping_store_selection = 2131427403;
			
			// aapt resource value: 0x7f0b004c
			public static int sampling_item_samples_cell = 2131427404;
			
			// aapt resource value: 0x7f0b004d
			public static int sampling_scan_cell = 2131427405;
			
			// aapt resource value: 0x7f0b004e
			public static int scale_add_sample_view = 2131427406;
			
			// aapt resource value: 0x7f0b004f
			public static int scanned_item_row_collapsed = 2131427407;
			
			// aapt resource value: 0x7f0b0050
			public static int scanned_item_row_combined_item = 2131427408;
			
			// aapt resource value: 0x7f0b0051
			public static int scanned_item_row_department_item = 2131427409;
			
			// aapt resource value: 0x7f0b0052
			public static int scanned_item_row_fixed_qty_item = 2131427410;
			
			// aapt resource value: 0x7f0b0053
			public static int scanned_item_row_unit_item = 2131427411;
			
			// aapt resource value: 0x7f0b0054
			public static int scanned_item_row_weighted_item = 2131427412;
			
			// aapt resource value: 0x7f0b0055
			public static int section_item_error = 2131427413;
			
			// aapt resource value: 0x7f0b0056
			public static int spinner_closed_text_view = 2131427414;
			
			// aapt resource value: 0x7f0b0057
			public static int spinner_text_view = 2131427415;
			
			// aapt resource value: 0x7f0b0058
			public static int split_bill_row = 2131427416;
			
			// aapt resource value: 0x7f0b0059
			public static int swipeable_button_view_layout = 2131427417;
			
			// aapt resource value: 0x7f0b005a
			public static int validation_override_reasons_view = 2131427418;
			
			// aapt resource value: 0x7f0b005b
			public static int view_admin_order_list = 2131427419;
			
			// aapt resource value: 0x7f0b005c
			public static int view_admin_order_page = 2131427420;
			
			// aapt resource value: 0x7f0b005d
			public static int view_admin_scan_cart = 2131427421;
			
			// aapt resource value: 0x7f0b005e
			public static int view_admin_store_selection = 2131427422;
			
			// aapt resource value: 0x7f0b005f
			public static int view_ewps_and_guess = 2131427423;
			
			// aapt resource value: 0x7f0b0060
			public static int view_failed_validation = 2131427424;
			
			// aapt resource value: 0x7f0b0061
			public static int view_go_to_checkout = 2131427425;
			
			// aapt resource value: 0x7f0b0062
			public static int view_historical_transactions = 2131427426;
			
			// aapt resource value: 0x7f0b0063
			public static int view_invoice = 2131427427;
			
			// aapt resource value: 0x7f0b0064
			public static int view_known_items = 2131427428;
			
			// aapt resource value: 0x7f0b0065
			public static int view_main_activity = 2131427429;
			
			// aapt resource value: 0x7f0b0066
			public static int view_main_activity_admin = 2131427430;
			
			// aapt resource value: 0x7f0b0067
			public static int view_manager_approval_popup = 2131427431;
			
			// aapt resource value: 0x7f0b0068
			public static int view_markdown_item_popup = 2131427432;
			
			// aapt resource value: 0x7f0b0069
			public static int view_operator_box = 2131427433;
			
			// aapt resource value: 0x7f0b006a
			public static int view_operator_boxes_list = 2131427434;
			
			// aapt resource value: 0x7f0b006b
			public static int view_payment_options = 2131427435;
			
			// aapt resource value: 0x7f0b006c
			public static int view_rate_your_experience = 2131427436;
			
			// aapt resource value: 0x7f0b006d
			public static int view_remove_cart = 2131427437;
			
			// aapt resource value: 0x7f0b006e
			public static int view_sampling_item_samples = 2131427438;
			
			// aapt resource value: 0x7f0b006f
			public static int view_sampling_options = 2131427439;
			
			// aapt resource value: 0x7f0b0070
			public static int view_sampling_scan = 2131427440;
			
			// aapt resource value: 0x7f0b0071
			public static int view_sampling_scan_wave = 2131427441;
			
			// aapt resource value: 0x7f0b0072
			public static int view_sampling_store_selection = 2131427442;
			
			// aapt resource value: 0x7f0b0073
			public static int view_scan_approval_code = 2131427443;
			
			// aapt resource value: 0x7f0b0074
			public static int view_scan_cart = 2131427444;
			
			// aapt resource value: 0x7f0b0075
			public static int view_scan_multiple_carts = 2131427445;
			
			// aapt resource value: 0x7f0b0076
			public static int view_settings = 2131427446;
			
			// aapt resource value: 0x7f0b0077
			public static int view_splash_screen = 2131427447;
			
			// aapt resource value: 0x7f0b0078
			public static int view_split_bill = 2131427448;
			
			// aapt resource value: 0x7f0b0079
			public static int view_toast_feedback_sent = 2131427449;
			
			// aapt resource value: 0x7f0b007a
			public static int view_toast_recalculated = 2131427450;
			
			// aapt resource value: 0x7f0b007b
			public static int view_unapproved_intervention = 2131427451;
			
			// aapt resource value: 0x7f0b007c
			public static int view_verify_cart = 2131427452;
			
			// aapt resource value: 0x7f0b007d
			public static int view_verify_multiple_carts = 2131427453;
			
			// aapt resource value: 0x7f0b007e
			public static int view_web_browser = 2131427454;
			
			// aapt resource value: 0x7f0b007f
			public static int view_pos_payment = 2131427455;
			
			// aapt resource value: 0x7f0b2000
			public static int view_online_item_errors = 2131435520;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Mipmap
		{
			
			// aapt resource value: 0x7f0c0000
			public static int icon = 2131492864;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f0e0003
			public static int activeOrdersNumber = 2131623939;
			
			// aapt resource value: 0x7f0e0004
			public static int adminLogin = 2131623940;
			
			// aapt resource value: 0x7f0e0005
			public static int adminModeIndicator = 2131623941;
			
			// aapt resource value: 0x7f0e0006
			public static int adminOrderStatusTabOrderScore = 2131623942;
			
			// aapt resource value: 0x7f0e0007
			public static int adminProductsPerUnit = 2131623943;
			
			// aapt resource value: 0x7f0e0008
			public static int adminStatusTrustLabel_average = 2131623944;
			
			// aapt resource value: 0x7f0e0009
			public static int adminStatusTrustLabel_clientunknown = 2131623945;
			
			// aapt resource value: 0x7f0e000a
			public static int adminStatusTrustLabel_excellent = 2131623946;
			
			// aapt resource value: 0x7f0e000b
			public static int adminStatusTrustLabel_good = 2131623947;
			
			// aapt resource value: 0x7f0e000c
			public static int adminStatusTrustLabel_newuser = 2131623948;
			
			// aapt resource value: 0x7f0e000d
			public static int adminStatusTrustLabel_poor = 2131623949;
			
			// aapt resource value: 0x7f0e000e
			public static int adminStatusTrustLabel_tracked = 2131623950;
			
			// aapt resource value: 0x7f0e000f
			public static int adminStatusUnreliableSubTitle = 2131623951;
			
			// aapt resource value: 0x7f0e0010
			public static int adminStatusUnreliableTitle = 2131623952;
			
			// aapt resource value: 0x7f0e0011
			public static int app_name = 2131623953;
			
			// aapt resource value: 0x7f0e0012
			public static int approve = 2131623954;
			
			// aapt resource value: 0x7f0e0013
			public static int back = 2131623955;
			
			// aapt resource value: 0x7f0e0014
			public static int barcode = 2131623956;
			
			// aapt resource value: 0x7f0e0015
			public static int basket = 2131623957;
			
			// aapt resource value: 0x7f0e0016
			public static int bluetoothChooserInstructionDisabled = 2131623958;
			
			// aapt resource value: 0x7f0e0017
			public static int bluetoothChooserInstructionNoItems = 2131623959;
			
			// aapt resource value: 0x7f0e0018
			public static int bluetoothChooserSubtitle = 2131623960;
			
			// aapt resource value: 0x7f0e0019
			public static int bluetoothChooserSubtitleNoItems = 2131623961;
			
			// aapt resource value: 0x7f0e001a
			public static int bluetoothChooserSubtitleScanning = 2131623962;
			
			// aapt resource value: 0x7f0e001b
			public static int bluetoothChooserTitle = 2131623963;
			
			// aapt resource value: 0x7f0e001c
			public static int bluetoothOff = 2131623964;
			
			// aapt resource value: 0x7f0e001d
			public static int bundledItem = 2131623965;
			
			// aapt resource value: 0x7f0e001e
			public static int cancel = 2131623966;
			
			// aapt resource value: 0x7f0e001f
			public static int cart = 2131623967;
			
			// aapt resource value: 0x7f0e0020
			public static int checkingApproval = 2131623968;
			
			// aapt resource value: 0x7f0e0021
			public static int close = 2131623969;
			
			// aapt resource value: 0x7f0e0022
			public static int continueButton = 2131623970;
			
			// aapt resource value: 0x7f0e0023
			public static int departmentSaleLineTitle = 2131623971;
			
			// aapt resource value: 0x7f0e0000
			public static int Description_118 = 2131623936;
			
			// aapt resource value: 0x7f0e0024
			public static int done = 2131623972;
			
			// aapt resource value: 0x7f0e0025
			public static int enterPassword = 2131623973;
			
			// aapt resource value: 0x7f0e0026
			public static int errorCode = 2131623974;
			
			// aapt resource value: 0x7f0e0027
			public static int errorOfflineGiftCardSubtitle = 2131623975;
			
			// aapt resource value: 0x7f0e0028
			public static int errorOfflineGiftCardTitle = 2131623976;
			
			// aapt resource value: 0x7f0e0029
			public static int errorOfflineLinkedItemSubtitle = 2131623977;
			
			// aapt resource value: 0x7f0e002a
			public static int errorOfflineLinkedItemTitle = 2131623978;
			
			// aapt resource value: 0x7f0e002b
			public static int errorOfflineListBarcodeText = 2131623979;
			
			// aapt resource value: 0x7f0e002c
			public static int errorOfflineListErrorText = 2131623980;
			
			// aapt resource value: 0x7f0e002d
			public static int errorOfflineMarkdownItemSubtitle = 2131623981;
			
			// aapt resource value: 0x7f0e002e
			public static int errorOfflineMarkdownItemTitle = 2131623982;
			
			// aapt resource value: 0x7f0e002f
			public static int errorOfflineScanningErrorSubtitle = 2131623983;
			
			// aapt resource value: 0x7f0e0030
			public static int errorOfflineScanningErrorTitle = 2131623984;
			
			// aapt resource value: 0x7f0e0031
			public static int eulaApproveBtn = 2131623985;
			
			// aapt resource value: 0x7f0e0032
			public static int existingPass = 2131623986;
			
			// aapt resource value: 0x7f0e0033
			public static int failedValidationReasonDescription = 2131623987;
			
			// aapt resource value: 0x7f0e0034
			public static int failedValidationReasonTitle = 2131623988;
			
			// aapt resource value: 0x7f0e0035
			public static int fifth = 2131623989;
			
			// aapt resource value: 0x7f0e0036
			public static int filteredOrdersNumber = 2131623990;
			
			// aapt resource value: 0x7f0e0037
			public static int first = 2131623991;
			
			// aapt resource value: 0x7f0e0038
			public static int formattableWeight = 2131623992;
			
			// aapt resource value: 0x7f0e0039
			public static int fourth = 2131623993;
			
			// aapt resource value: 0x7f0e003a
			public static int goToIntervention = 2131623994;
			
			// aapt resource value: 0x7f0e003b
			public static int goToSettings = 2131623995;
			
			// aapt resource value: 0x7f0e003c
			public static int initializing = 2131623996;
			
			// aapt resource value: 0x7f0e003d
			public static int interventionDoneButton = 2131623997;
			
			// aapt resource value: 0x7f0e003e
			public static int invoice = 2131623998;
			
			// aapt resource value: 0x7f0e003f
			public static int invoiceShareExtraText = 2131623999;
			
			// aapt resource value: 0x7f0e0040
			public static int isLtr = 2131624000;
			
			// aapt resource value: 0x7f0e0041
			public static int multiItems = 2131624001;
			
			// aapt resource value: 0x7f0e0043
			public static int multipleCartsContinue = 2131624003;
			
			// aapt resource value: 0x7f0e0042
			public static int multiUnits = 2131624002;
			
			// aapt resource value: 0x7f0e0044
			public static int newPass = 2131624004;
			
			// aapt resource value: 0x7f0e0045
			public static int no = 2131624005;
			
			// aapt resource value: 0x7f0e0046
			public static int noOrdersFound = 2131624006;
			
			// aapt resource value: 0x7f0e0047
			public static int numberOfItems = 2131624007;
			
			// aapt resource value: 0x7f0e0048
			public static int numberOfValidationExceedsDescription = 2131624008;
			
			// aapt resource value: 0x7f0e0049
			public static int numberOfValidationExceedsTitle = 2131624009;
			
			// aapt resource value: 0x7f0e004a
			public static int offlineModeDetectionText = 2131624010;
			
			// aapt resource value: 0x7f0e004b
			public static int okBtn = 2131624011;
			
			// aapt resource value: 0x7f0e004c
			public static int okBtnUserRecovery = 2131624012;
			
			// aapt resource value: 0x7f0e004e
			public static int orderingInactive = 2131624014;
			
			// aapt resource value: 0x7f0e004d
			public static int orderListSearchHint = 2131624013;
			
			// aapt resource value: 0x7f0e004f
			public static int overWeightReasonDescription = 2131624015;
			
			// aapt resource value: 0x7f0e0050
			public static int overWeightReasonTitle = 2131624016;
			
			// aapt resource value: 0x7f0e0051
			public static int perWeightUnit = 2131624017;
			
			// aapt resource value: 0x7f0e0052
			public static int pressAgain = 2131624018;
			
			// aapt resource value: 0x7f0e0053
			public static int processing = 2131624019;
			
			// aapt resource value: 0x7f0e0054
			public static int promo = 2131624020;
			
			// aapt resource value: 0x7f0e0055
			public static int recalculating_prompt_text = 2131624021;
			
			// aapt resource value: 0x7f0e0056
			public static int recalculating_resending_order = 2131624022;
			
			// aapt resource value: 0x7f0e0057
			public static int repeatPass = 2131624023;
			
			// aapt resource value: 0x7f0e0058
			public static int sampling = 2131624024;
			
			// aapt resource value: 0x7f0e0059
			public static int samplingChooserConnecting = 2131624025;
			
			// aapt resource value: 0x7f0e005a
			public static int samplingChooserConnectionFailed = 2131624026;
			
			// aapt resource value: 0x7f0e005b
			public static int samplingChosenItemAvg = 2131624027;
			
			// aapt resource value: 0x7f0e005c
			public static int samplingChosenItemSTD = 2131624028;
			
			// aapt resource value: 0x7f0e005d
			public static int samplingItemNoSamples = 2131624029;
			
			// aapt resource value: 0x7f0e005e
			public static int samplingItemScanAvgWeightTitle = 2131624030;
			
			// aapt resource value: 0x7f0e005f
			public static int samplingItemScanSamplesTitle = 2131624031;
			
			// aapt resource value: 0x7f0e0060
			public static int samplingItemScanUnknownCart = 2131624032;
			
			// aapt resource value: 0x7f0e0061
			public static int samplingOptionManual = 2131624033;
			
			// aapt resource value: 0x7f0e0062
			public static int samplingOptionScale = 2131624034;
			
			// aapt resource value: 0x7f0e0063
			public static int samplingScaleConnecting = 2131624035;
			
			// aapt resource value: 0x7f0e0064
			public static int samplingScaleConnectionError = 2131624036;
			
			// aapt resource value: 0x7f0e0065
			public static int samplingScaleDisconnected = 2131624037;
			
			// aapt resource value: 0x7f0e0066
			public static int samplingScaleResetWeight = 2131624038;
			
			// aapt resource value: 0x7f0e0067
			public static int samplingScaleUnsupportedWeight = 2131624039;
			
			// aapt resource value: 0x7f0e0068
			public static int samplingWaveCurrentWeight = 2131624040;
			
			// aapt resource value: 0x7f0e0069
			public static int samplingWaveNewWeight = 2131624041;
			
			// aapt resource value: 0x7f0e006a
			public static int scaleDisconnected = 2131624042;
			
			// aapt resource value: 0x7f0e006b
			public static int scaleErrorZeroWeight = 2131624043;
			
			// aapt resource value: 0x7f0e006c
			public static int scan_multiple_view_remove_all_carts = 2131624044;
			
			// aapt resource value: 0x7f0e006d
			public static int sclaeErrorUnstable = 2131624045;
			
			// aapt resource value: 0x7f0e006e
			public static int second = 2131624046;
			
			// aapt resource value: 0x7f0e006f
			public static int securityTag = 2131624047;
			
			// aapt resource value: 0x7f0e0070
			public static int serverDev = 2131624048;
			
			// aapt resource value: 0x7f0e0071
			public static int serverLocal = 2131624049;
			
			// aapt resource value: 0x7f0e0072
			public static int serverProduction = 2131624050;
			
			// aapt resource value: 0x7f0e0073
			public static int serverQa = 2131624051;
			
			// aapt resource value: 0x7f0e0074
			public static int serverUat = 2131624052;
			
			// aapt resource value: 0x7f0e0075
			public static int serviceInactive = 2131624053;
			
			// aapt resource value: 0x7f0e0076
			public static int shouldChangeEulaLanguage = 2131624054;
			
			// aapt resource value: 0x7f0e0077
			public static int singleItem = 2131624055;
			
			// aapt resource value: 0x7f0e0078
			public static int singleUnit = 2131624056;
			
			// aapt resource value: 0x7f0e0079
			public static int sixth = 2131624057;
			
			// aapt resource value: 0x7f0e007a
			public static int splitBill = 2131624058;
			
			// aapt resource value: 0x7f0e007b
			public static int splitBillOrderHeaderCellTitle = 2131624059;
			
			// aapt resource value: 0x7f0e007c
			public static int storeSelectionSearchHint = 2131624060;
			
			// aapt resource value: 0x7f0e007d
			public static int storeUrl = 2131624061;
			
			// aapt resource value: 0x7f0e007e
			public static int switchScanner = 2131624062;
			
			// aapt resource value: 0x7f0e007f
			public static int systemverify = 2131624063;
			
			// aapt resource value: 0x7f0e0080
			public static int third = 2131624064;
			
			// aapt resource value: 0x7f0e0001
			public static int Title_118 = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public static int Title_50004 = 2131623938;
			
			// aapt resource value: 0x7f0e0081
			public static int totalDeposit = 2131624065;
			
			// aapt resource value: 0x7f0e0082
			public static int transactionCancelled = 2131624066;
			
			// aapt resource value: 0x7f0e0083
			public static int transactionInProgress = 2131624067;
			
			// aapt resource value: 0x7f0e0084
			public static int transactionLocked = 2131624068;
			
			// aapt resource value: 0x7f0e0085
			public static int transactionNumber = 2131624069;
			
			// aapt resource value: 0x7f0e0086
			public static int transactionPaid = 2131624070;
			
			// aapt resource value: 0x7f0e0087
			public static int transactionPendingApproval = 2131624071;
			
			// aapt resource value: 0x7f0e0088
			public static int transactionPendingPayment = 2131624072;
			
			// aapt resource value: 0x7f0e0089
			public static int transactionValidated = 2131624073;
			
			// aapt resource value: 0x7f0e008a
			public static int transactionValidationFailed = 2131624074;
			
			// aapt resource value: 0x7f0e008b
			public static int tryAgain = 2131624075;
			
			// aapt resource value: 0x7f0e008e
			public static int underlayButtonOverridePrice = 2131624078;
			
			// aapt resource value: 0x7f0e008f
			public static int underlayButtonRemove = 2131624079;
			
			// aapt resource value: 0x7f0e008c
			public static int underWeightReasonDescription = 2131624076;
			
			// aapt resource value: 0x7f0e008d
			public static int underWeightReasonTitle = 2131624077;
			
			// aapt resource value: 0x7f0e0090
			public static int uom_gr = 2131624080;
			
			// aapt resource value: 0x7f0e0091
			public static int uom_kg = 2131624081;
			
			// aapt resource value: 0x7f0e0092
			public static int uom_lb = 2131624082;
			
			// aapt resource value: 0x7f0e0093
			public static int validationOverrideReasonsTitle = 2131624083;
			
			// aapt resource value: 0x7f0e0094
			public static int yes = 2131624084;
			
			// aapt resource value: 0x7f0eae01
			public static int manageCarts = 2131668481;
			
			// aapt resource value: 0x7f0eae02
			public static int manageBaskets = 2131668482;
			
			// aapt resource value: 0x7f0eae03
			public static int scanCart = 2131668483;
			
			// aapt resource value: 0x7f0eae04
			public static int scanBasket = 2131668484;
			
			// aapt resource value: 0x7f0eae05
			public static int resetOrder = 2131668485;
			
			// aapt resource value: 0x7f0eae06
			public static int startNewOrderText = 2131668486;
			
			// aapt resource value: 0x7f0eae07
			public static int myOrders = 2131668487;
			
			// aapt resource value: 0x7f0eae08
			public static int feedback = 2131668488;
			
			// aapt resource value: 0x7f0eae09
			public static int termsAndConditions = 2131668489;
			
			// aapt resource value: 0x7f0eae0a
			public static int switchToOffline = 2131668490;
			
			// aapt resource value: 0x7f0eae0b
			public static int switchToOnline = 2131668491;
			
			// aapt resource value: 0x7f0eae0c
			public static int retailerDeepLink = 2131668492;
			
			// aapt resource value: 0x7f0eae0d
			public static int menuHandsFreeMode = 2131668493;
			
			// aapt resource value: 0x7f0eae0e
			public static int language = 2131668494;
			
			// aapt resource value: 0x7f0eae0f
			public static int currency = 2131668495;
			
			// aapt resource value: 0x7f0eae10
			public static int baseLangEula = 2131668496;
			
			// aapt resource value: 0x7f0eae11
			public static int baseLangApprove = 2131668497;
			
			// aapt resource value: 0x7f0eae12
			public static int baseLangClose = 2131668498;
			
			// aapt resource value: 0x7f0eae19
			public static int EULA = 2131668505;
			
			// aapt resource value: 0x7f0eae1a
			public static int Approve = 2131668506;
			
			// aapt resource value: 0x7f0eae1b
			public static int Close = 2131668507;
			
			// aapt resource value: 0x7f0eae13
			public static int Title_230 = 2131668499;
			
			// aapt resource value: 0x7f0eae14
			public static int Description_230 = 2131668500;
			
			// aapt resource value: 0x7f0eae15
			public static int Title_403 = 2131668501;
			
			// aapt resource value: 0x7f0eae16
			public static int Description_403 = 2131668502;
			
			// aapt resource value: 0x7f0eae17
			public static int Title_702 = 2131668503;
			
			// aapt resource value: 0x7f0eae18
			public static int Description_702 = 2131668504;
			
			// aapt resource value: 0x7f0e0b01
			public static int Title_120 = 2131626753;
			
			// aapt resource value: 0x7f0e0b02
			public static int Description_120 = 2131626754;
			
			// aapt resource value: 0x7f0e0b03
			public static int giftCardInstructionsTitle = 2131626755;
			
			// aapt resource value: 0x7f0e0b04
			public static int totalItems = 2131626756;
			
			// aapt resource value: 0x7f0e0b05
			public static int Title_240 = 2131626757;
			
			// aapt resource value: 0x7f0e0b06
			public static int Description_240 = 2131626758;
			
			// aapt resource value: 0x7f0e0b07
			public static int scan_multiple_view_code = 2131626759;
			
			// aapt resource value: 0x7f0e0b09
			public static int Title_704 = 2131626761;
			
			// aapt resource value: 0x7f0e0b0a
			public static int Description_704 = 2131626762;
			
			// aapt resource value: 0x7f0ecd01
			public static int ewpsAndGuessText1 = 2131676417;
			
			// aapt resource value: 0x7f0ecd02
			public static int ewpsAndGuessText2 = 2131676418;
			
			// aapt resource value: 0x7f0ecd03
			public static int guessedItemAlreadyScanned = 2131676419;
			
			// aapt resource value: 0x7f0ef201
			public static int orders = 2131685889;
			
			// aapt resource value: 0x7f0ef202
			public static int waves = 2131685890;
			
			// aapt resource value: 0x7f0ef203
			public static int adminStoreSelection = 2131685891;
			
			// aapt resource value: 0x7f0ef204
			public static int managerApproval = 2131685892;
			
			// aapt resource value: 0x7f0ef205
			public static int changeServer = 2131685893;
			
			// aapt resource value: 0x7f0ef206
			public static int changePass = 2131685894;
			
			// aapt resource value: 0x7f0ef208
			public static int exitEditMode = 2131685896;
			
			// aapt resource value: 0x7f0ef209
			public static int post = 2131685897;
			
			// aapt resource value: 0x7f0ef20a
			public static int rescan = 2131685898;
			
			// aapt resource value: 0x7f0ef20c
			public static int swapDevice = 2131685900;
			
			// aapt resource value: 0x7f0ef20d
			public static int editOrder = 2131685901;
			
			// aapt resource value: 0x7f0ef20e
			public static int Title_245 = 2131685902;
			
			// aapt resource value: 0x7f0ef20f
			public static int Description_245 = 2131685903;
			
			// aapt resource value: 0x7f0ef210
			public static int Title_246 = 2131685904;
			
			// aapt resource value: 0x7f0ef211
			public static int Description_246 = 2131685905;
			
			// aapt resource value: 0x7f0ef212
			public static int wrongPass = 2131685906;
			
			// aapt resource value: 0x7f0ef213
			public static int passMismatch = 2131685907;
			
			// aapt resource value: 0x7f0ef214
			public static int newPassInvalid = 2131685908;
			
			// aapt resource value: 0x7f0e6701
			public static int dotsMenuEditList = 2131650305;
			
			// aapt resource value: 0x7f0e6702
			public static int samplingChosenItemManualAddButton = 2131650306;
			
			// aapt resource value: 0x7f0e5000
			public static int samplingCartScanWeightTitle = 2131644416;
			
			// aapt resource value: 0x7f0e5001
			public static int cartTypeId = 2131644417;
			
			// aapt resource value: 0x7f0e5002
			public static int operatorBoxWeightTitle = 2131644418;
			
			// aapt resource value: 0x7f0e5003
			public static int operatorBoxResetScale = 2131644419;
			
			// aapt resource value: 0x7f0e5004
			public static int operatorBoxLiveImage = 2131644420;
			
			// aapt resource value: 0x7f0e5005
			public static int Title_324 = 2131644421;
			
			// aapt resource value: 0x7f0e5006
			public static int Description_324 = 2131644422;
			// aapt resource value: 0x7f0e1000
			public static int Title_101 = 2131628032;
			
			// aapt resource value: 0x7f0e1001
			public static int Description_101 = 2131628033;
			
			// aapt resource value: 0x7f0e1002
			public static int Title_102 = 2131628034;
			
			// aapt resource value: 0x7f0e1003
			public static int Description_102 = 2131628035;
			
			// aapt resource value: 0x7f0e1004
			public static int Title_121 = 2131628036;
			
			// aapt resource value: 0x7f0e1005
			public static int Description_121 = 2131628037;
			
			// aapt resource value: 0x7f0e1006
			public static int Title_122 = 2131628038;
			
			// aapt resource value: 0x7f0e1007
			public static int Description_122 = 2131628039;
			
			// aapt resource value: 0x7f0e1008
			public static int Title_124 = 2131628040;
			
			// aapt resource value: 0x7f0e1009
			public static int Description_124 = 2131628041;
			
			// aapt resource value: 0x7f0e100a
			public static int Title_125 = 2131628042;
			
			// aapt resource value: 0x7f0e100b
			public static int Description_125 = 2131628043;
			
			// aapt resource value: 0x7f0e100c
			public static int Title_126 = 2131628044;
			
			// aapt resource value: 0x7f0e100d
			public static int Description_126 = 2131628045;
			
			// aapt resource value: 0x7f0e100e
			public static int Title_202 = 2131628046;
			
			// aapt resource value: 0x7f0e100f
			public static int Description_202 = 2131628047;
			
			// aapt resource value: 0x7f0e1010
			public static int Title_203 = 2131628048;
			
			// aapt resource value: 0x7f0e1011
			public static int Description_203 = 2131628049;
			
			// aapt resource value: 0x7f0e1012
			public static int Title_204 = 2131628050;
			
			// aapt resource value: 0x7f0e1013
			public static int Description_204 = 2131628051;
			
			// aapt resource value: 0x7f0e1014
			public static int Title_206 = 2131628052;
			
			// aapt resource value: 0x7f0e1015
			public static int Description_206 = 2131628053;
			
			// aapt resource value: 0x7f0e1016
			public static int Title_207 = 2131628054;
			
			// aapt resource value: 0x7f0e1017
			public static int Description_207 = 2131628055;
			
			// aapt resource value: 0x7f0e1018
			public static int Title_208 = 2131628056;
			
			// aapt resource value: 0x7f0e1019
			public static int Description_208 = 2131628057;
			
			// aapt resource value: 0x7f0e101a
			public static int Title_209 = 2131628058;
			
			// aapt resource value: 0x7f0e101b
			public static int Description_209 = 2131628059;
			
			// aapt resource value: 0x7f0e101c
			public static int Title_210 = 2131628060;
			
			// aapt resource value: 0x7f0e101d
			public static int Description_210 = 2131628061;
			
			// aapt resource value: 0x7f0e101e
			public static int Title_212 = 2131628062;
			
			// aapt resource value: 0x7f0e101f
			public static int Description_212 = 2131628063;
			
			// aapt resource value: 0x7f0e1020
			public static int Title_213 = 2131628064;
			
			// aapt resource value: 0x7f0e1021
			public static int Description_213 = 2131628065;
			
			// aapt resource value: 0x7f0e1022
			public static int Title_214 = 2131628066;
			
			// aapt resource value: 0x7f0e1023
			public static int Description_214 = 2131628067;
			
			// aapt resource value: 0x7f0e1024
			public static int Title_215 = 2131628068;
			
			// aapt resource value: 0x7f0e1025
			public static int Description_215 = 2131628069;
			
			// aapt resource value: 0x7f0e1026
			public static int Title_217 = 2131628070;
			
			// aapt resource value: 0x7f0e1027
			public static int Description_217 = 2131628071;
			
			// aapt resource value: 0x7f0e1028
			public static int Title_218 = 2131628072;
			
			// aapt resource value: 0x7f0e1029
			public static int Description_218 = 2131628073;
			
			// aapt resource value: 0x7f0e102a
			public static int Title_222 = 2131628074;
			
			// aapt resource value: 0x7f0e102b
			public static int Description_222 = 2131628075;
			
			// aapt resource value: 0x7f0e102c
			public static int Title_226 = 2131628076;
			
			// aapt resource value: 0x7f0e102d
			public static int Description_226 = 2131628077;
			
			// aapt resource value: 0x7f0e102e
			public static int Title_231 = 2131628078;
			
			// aapt resource value: 0x7f0e102f
			public static int Description_231 = 2131628079;
			
			// aapt resource value: 0x7f0e1030
			public static int Title_232 = 2131628080;
			
			// aapt resource value: 0x7f0e1031
			public static int Description_232 = 2131628081;
			
			// aapt resource value: 0x7f0e1032
			public static int Title_233 = 2131628082;
			
			// aapt resource value: 0x7f0e1033
			public static int Description_233 = 2131628083;
			
			// aapt resource value: 0x7f0e1034
			public static int Title_234 = 2131628084;
			
			// aapt resource value: 0x7f0e1035
			public static int Description_234 = 2131628085;
			
			// aapt resource value: 0x7f0e1036
			public static int Title_235 = 2131628086;
			
			// aapt resource value: 0x7f0e1037
			public static int Description_235 = 2131628087;
			
			// aapt resource value: 0x7f0e1038
			public static int Title_236 = 2131628088;
			
			// aapt resource value: 0x7f0e1039
			public static int Description_236 = 2131628089;
			
			// aapt resource value: 0x7f0e103a
			public static int Title_237 = 2131628090;
			
			// aapt resource value: 0x7f0e103b
			public static int Description_237 = 2131628091;
			
			// aapt resource value: 0x7f0e103c
			public static int Title_238 = 2131628092;
			
			// aapt resource value: 0x7f0e103d
			public static int Description_238 = 2131628093;
			
			// aapt resource value: 0x7f0e103e
			public static int Title_239 = 2131628094;
			
			// aapt resource value: 0x7f0e103f
			public static int Description_239 = 2131628095;
			
			// aapt resource value: 0x7f0e1040
			public static int Title_241 = 2131628096;
			
			// aapt resource value: 0x7f0e1041
			public static int Description_241 = 2131628097;
			
			// aapt resource value: 0x7f0e1042
			public static int Title_242 = 2131628098;
			
			// aapt resource value: 0x7f0e1043
			public static int Description_242 = 2131628099;
			
			// aapt resource value: 0x7f0e1044
			public static int Title_243 = 2131628100;
			
			// aapt resource value: 0x7f0e1045
			public static int Description_243 = 2131628101;
			
			// aapt resource value: 0x7f0e1046
			public static int Title_244 = 2131628102;
			
			// aapt resource value: 0x7f0e1047
			public static int Description_244 = 2131628103;
			
			// aapt resource value: 0x7f0e1048
			public static int Title_247 = 2131628104;
			
			// aapt resource value: 0x7f0e1049
			public static int Description_247 = 2131628105;
			
			// aapt resource value: 0x7f0e104a
			public static int Title_248 = 2131628106;
			
			// aapt resource value: 0x7f0e104b
			public static int Description_248 = 2131628107;
			
			// aapt resource value: 0x7f0e104c
			public static int Title_249 = 2131628108;
			
			// aapt resource value: 0x7f0e104d
			public static int Description_249 = 2131628109;
			
			// aapt resource value: 0x7f0e104e
			public static int Title_250 = 2131628110;
			
			// aapt resource value: 0x7f0e104f
			public static int Description_250 = 2131628111;
			
			// aapt resource value: 0x7f0e1050
			public static int Title_251 = 2131628112;
			
			// aapt resource value: 0x7f0e1051
			public static int Description_251 = 2131628113;
			
			// aapt resource value: 0x7f0e1052
			public static int Title_252 = 2131628114;
			
			// aapt resource value: 0x7f0e1053
			public static int Description_252 = 2131628115;
			
			// aapt resource value: 0x7f0e1054
			public static int Title_253 = 2131628116;
			
			// aapt resource value: 0x7f0e1055
			public static int Description_253 = 2131628117;
			
			// aapt resource value: 0x7f0e1056
			public static int Title_254 = 2131628118;
			
			// aapt resource value: 0x7f0e1057
			public static int Description_254 = 2131628119;
			
			// aapt resource value: 0x7f0e1058
			public static int Title_255 = 2131628120;
			
			// aapt resource value: 0x7f0e1059
			public static int Description_255 = 2131628121;
			
			// aapt resource value: 0x7f0e105a
			public static int Title_256 = 2131628122;
			
			// aapt resource value: 0x7f0e105b
			public static int Description_256 = 2131628123;
			
			// aapt resource value: 0x7f0e105c
			public static int Title_304 = 2131628124;
			
			// aapt resource value: 0x7f0e105d
			public static int Description_304 = 2131628125;
			
			// aapt resource value: 0x7f0e105e
			public static int Title_309 = 2131628126;
			
			// aapt resource value: 0x7f0e105f
			public static int Description_309 = 2131628127;
			
			// aapt resource value: 0x7f0e1060
			public static int Title_310 = 2131628128;
			
			// aapt resource value: 0x7f0e1061
			public static int Description_310 = 2131628129;
			
			// aapt resource value: 0x7f0e1062
			public static int Title_311 = 2131628130;
			
			// aapt resource value: 0x7f0e1063
			public static int Description_311 = 2131628131;
			
			// aapt resource value: 0x7f0e1064
			public static int Title_314 = 2131628132;
			
			// aapt resource value: 0x7f0e1065
			public static int Description_314 = 2131628133;
			
			// aapt resource value: 0x7f0e1066
			public static int Title_317 = 2131628134;
			
			// aapt resource value: 0x7f0e1067
			public static int Description_317 = 2131628135;
			
			// aapt resource value: 0x7f0e1068
			public static int Title_320 = 2131628136;
			
			// aapt resource value: 0x7f0e1069
			public static int Description_320 = 2131628137;
			
			// aapt resource value: 0x7f0e106a
			public static int Title_321 = 2131628138;
			
			// aapt resource value: 0x7f0e106b
			public static int Description_321 = 2131628139;
			
			// aapt resource value: 0x7f0e106c
			public static int Title_322 = 2131628140;
			
			// aapt resource value: 0x7f0e106d
			public static int Description_322 = 2131628141;
			
			// aapt resource value: 0x7f0e106e
			public static int Title_323 = 2131628142;
			
			// aapt resource value: 0x7f0e106f
			public static int Description_323 = 2131628143;
			
			// aapt resource value: 0x7f0e1072
			public static int Title_325 = 2131628146;
			
			// aapt resource value: 0x7f0e1073
			public static int Description_325 = 2131628147;
			
			// aapt resource value: 0x7f0e1074
			public static int Title_401 = 2131628148;
			
			// aapt resource value: 0x7f0e1075
			public static int Description_401 = 2131628149;
			
			// aapt resource value: 0x7f0e1076
			public static int Title_404 = 2131628150;
			
			// aapt resource value: 0x7f0e1077
			public static int Description_404 = 2131628151;
			
			// aapt resource value: 0x7f0e1078
			public static int Title_406 = 2131628152;
			
			// aapt resource value: 0x7f0e1079
			public static int Description_406 = 2131628153;
			
			// aapt resource value: 0x7f0e107a
			public static int Title_407 = 2131628154;
			
			// aapt resource value: 0x7f0e107b
			public static int Description_407 = 2131628155;
			
			// aapt resource value: 0x7f0e107c
			public static int Title_408 = 2131628156;
			
			// aapt resource value: 0x7f0e107d
			public static int Description_408 = 2131628157;
			
			// aapt resource value: 0x7f0e107e
			public static int Title_410 = 2131628158;
			
			// aapt resource value: 0x7f0e107f
			public static int Description_410 = 2131628159;
			
			// aapt resource value: 0x7f0e1080
			public static int Title_414 = 2131628160;
			
			// aapt resource value: 0x7f0e1081
			public static int Description_414 = 2131628161;
			
			// aapt resource value: 0x7f0e1082
			public static int Title_415 = 2131628162;
			
			// aapt resource value: 0x7f0e1083
			public static int Description_415 = 2131628163;
			
			// aapt resource value: 0x7f0e1084
			public static int Title_416 = 2131628164;
			
			// aapt resource value: 0x7f0e1085
			public static int Description_416 = 2131628165;
			
			// aapt resource value: 0x7f0e1086
			public static int Title_417 = 2131628166;
			
			// aapt resource value: 0x7f0e1087
			public static int Description_417 = 2131628167;
			
			// aapt resource value: 0x7f0e1088
			public static int Title_420 = 2131628168;
			
			// aapt resource value: 0x7f0e1089
			public static int Description_420 = 2131628169;
			
			// aapt resource value: 0x7f0e108a
			public static int Title_501 = 2131628170;
			
			// aapt resource value: 0x7f0e108b
			public static int Description_501 = 2131628171;
			
			// aapt resource value: 0x7f0e108c
			public static int Title_502 = 2131628172;
			
			// aapt resource value: 0x7f0e108d
			public static int Description_502 = 2131628173;
			
			// aapt resource value: 0x7f0e108e
			public static int Title_503 = 2131628174;
			
			// aapt resource value: 0x7f0e108f
			public static int Description_503 = 2131628175;
			
			// aapt resource value: 0x7f0e1090
			public static int Title_504 = 2131628176;
			
			// aapt resource value: 0x7f0e1091
			public static int Description_504 = 2131628177;
			
			// aapt resource value: 0x7f0e1092
			public static int Title_505 = 2131628178;
			
			// aapt resource value: 0x7f0e1093
			public static int Description_505 = 2131628179;
			
			// aapt resource value: 0x7f0e1094
			public static int Title_506 = 2131628180;
			
			// aapt resource value: 0x7f0e1095
			public static int Description_506 = 2131628181;
			
			// aapt resource value: 0x7f0e1096
			public static int Title_507 = 2131628182;
			
			// aapt resource value: 0x7f0e1097
			public static int Description_507 = 2131628183;
			
			// aapt resource value: 0x7f0e1098
			public static int Title_508 = 2131628184;
			
			// aapt resource value: 0x7f0e1099
			public static int Description_508 = 2131628185;
			
			// aapt resource value: 0x7f0e109a
			public static int Title_701 = 2131628186;
			
			// aapt resource value: 0x7f0e109b
			public static int Description_701 = 2131628187;
			
			// aapt resource value: 0x7f0e109c
			public static int Title_703 = 2131628188;
			
			// aapt resource value: 0x7f0e109d
			public static int Description_703 = 2131628189;
			
			// aapt resource value: 0x7f0e109e
			public static int Title_705 = 2131628190;
			
			// aapt resource value: 0x7f0e109f
			public static int Description_705 = 2131628191;
			
			// aapt resource value: 0x7f0e10a0
			public static int Title_715 = 2131628192;
			
			// aapt resource value: 0x7f0e10a1
			public static int Description_715 = 2131628193;
			
			// aapt resource value: 0x7f0e10a2
			public static int Title_901 = 2131628194;
			
			// aapt resource value: 0x7f0e10a3
			public static int Description_901 = 2131628195;
			
			// aapt resource value: 0x7f0e10a4
			public static int Title_902 = 2131628196;
			
			// aapt resource value: 0x7f0e10a5
			public static int Description_902 = 2131628197;
			
			// aapt resource value: 0x7f0e10a6
			public static int Title_903 = 2131628198;
			
			// aapt resource value: 0x7f0e10a7
			public static int Description_903 = 2131628199;
			
			// aapt resource value: 0x7f0e10a8
			public static int Title_904 = 2131628200;
			
			// aapt resource value: 0x7f0e10a9
			public static int Description_904 = 2131628201;
			
			// aapt resource value: 0x7f0e10aa
			public static int Title_905 = 2131628202;
			
			// aapt resource value: 0x7f0e10ab
			public static int Description_905 = 2131628203;
			
			// aapt resource value: 0x7f0e10ac
			public static int Title_906 = 2131628204;
			
			// aapt resource value: 0x7f0e10ad
			public static int Description_906 = 2131628205;
			
			// aapt resource value: 0x7f0e10ae
			public static int Title_908 = 2131628206;
			
			// aapt resource value: 0x7f0e10af
			public static int Description_908 = 2131628207;
			
			// aapt resource value: 0x7f0e10b0
			public static int Title_40001 = 2131628208;
			
			// aapt resource value: 0x7f0e10b1
			public static int Description_40001 = 2131628209;
			
			// aapt resource value: 0x7f0e10b2
			public static int Title_70001 = 2131628210;
			
			// aapt resource value: 0x7f0e10b3
			public static int Description_70001 = 2131628211;
			
			// aapt resource value: 0x7f0e10b4
			public static int Title_80000 = 2131628212;
			
			// aapt resource value: 0x7f0e10b5
			public static int Description_80000 = 2131628213;
			
			// aapt resource value: 0x7f0e10b6
			public static int Title_80001 = 2131628214;
			
			// aapt resource value: 0x7f0e10b7
			public static int Description_80001 = 2131628215;
			
			// aapt resource value: 0x7f0e10b8
			public static int Title_80002 = 2131628216;
			
			// aapt resource value: 0x7f0e10b9
			public static int Description_80002 = 2131628217;
			
			// aapt resource value: 0x7f0e10ba
			public static int Title_80003 = 2131628218;
			
			// aapt resource value: 0x7f0e10bb
			public static int Description_80003 = 2131628219;
			
			// aapt resource value: 0x7f0e10bc
			public static int Title_80006 = 2131628220;
			
			// aapt resource value: 0x7f0e10bd
			public static int Description_80006 = 2131628221;
			
			// aapt resource value: 0x7f0e10be
			public static int Title_80401 = 2131628222;
			
			// aapt resource value: 0x7f0e10bf
			public static int Description_80401 = 2131628223;
			
			// aapt resource value: 0x7f0e10c0
			public static int Title_80403 = 2131628224;
			
			// aapt resource value: 0x7f0e10c1
			public static int Description_80403 = 2131628225;
			
			// aapt resource value: 0x7f0e10c2
			public static int Title_80404 = 2131628226;
			
			// aapt resource value: 0x7f0e10c3
			public static int Description_80404 = 2131628227;
			
			// aapt resource value: 0x7f0e10c4
			public static int Title_80406 = 2131628228;
			
			// aapt resource value: 0x7f0e10c5
			public static int Description_80406 = 2131628229;
			
			// aapt resource value: 0x7f0e10c6
			public static int Title_80500 = 2131628230;
			
			// aapt resource value: 0x7f0e10c7
			public static int Description_80500 = 2131628231;
			
			// aapt resource value: 0x7f0e10c8
			public static int Title_90401 = 2131628232;
			
			// aapt resource value: 0x7f0e10c9
			public static int Description_90401 = 2131628233;
			
			// aapt resource value: 0x7f0e10ca
			public static int Title_90402 = 2131628234;
			
			// aapt resource value: 0x7f0e10cb
			public static int Description_90402 = 2131628235;
			
			// aapt resource value: 0x7f0e10cc
			public static int Title_99401 = 2131628236;
			
			// aapt resource value: 0x7f0e10cd
			public static int Description_99401 = 2131628237;
			
			// aapt resource value: 0x7f0e10ce
			public static int Title_99903 = 2131628238;
			
			// aapt resource value: 0x7f0e10cf
			public static int Description_99903 = 2131628239;
			
			// aapt resource value: 0x7f0e10d0
			public static int ok = 2131628240;
			
			// aapt resource value: 0x7f0e10d1
			public static int confirm = 2131628241;
			
			// aapt resource value: 0x7f0e10d2
			public static int closeApp = 2131628242;
			
			// aapt resource value: 0x7f0e10d3
			public static int remove = 2131628243;
			
			// aapt resource value: 0x7f0e10d4
			public static int hello = 2131628244;
			
			// aapt resource value: 0x7f0e10d5
			public static int editOwnedBags = 2131628245;
			
			// aapt resource value: 0x7f0e10d6
			public static int cameraScanner = 2131628246;
			
			// aapt resource value: 0x7f0e10d7
			public static int laserScanner = 2131628247;
			
			// aapt resource value: 0x7f0e10d8
			public static int unlock = 2131628248;
			
			// aapt resource value: 0x7f0e10d9
			public static int reliable = 2131628249;
			
			// aapt resource value: 0x7f0e10da
			public static int notReliable = 2131628250;
			
			// aapt resource value: 0x7f0e10db
			public static int filterAll = 2131628251;
			
			// aapt resource value: 0x7f0e10dc
			public static int filterPendingApproval = 2131628252;
			
			// aapt resource value: 0x7f0e10dd
			public static int filterFailedValidation = 2131628253;
			
			// aapt resource value: 0x7f0e10de
			public static int filterInProgress = 2131628254;
			
			// aapt resource value: 0x7f0e10df
			public static int filterValidated = 2131628255;
			
			// aapt resource value: 0x7f0e10e0
			public static int filterLocked = 2131628256;
			
			// aapt resource value: 0x7f0e10e1
			public static int filterPendingPayment = 2131628257;
			
			// aapt resource value: 0x7f0e10e2
			public static int filterPaid = 2131628258;
			
			// aapt resource value: 0x7f0e10e3
			public static int filterCancelled = 2131628259;
			
			// aapt resource value: 0x7f0e10e4
			public static int paymentOptionCreditCard = 2131628260;
			
			// aapt resource value: 0x7f0e10e5
			public static int paymentOptionCashier = 2131628261;
			
			// aapt resource value: 0x7f0e10e6
			public static int paymentOptionAlipay = 2131628262;
			
			// aapt resource value: 0x7f0e10e7
			public static int paymentOptionWeChat = 2131628263;
			
			// aapt resource value: 0x7f0e10e8
			public static int paymentOptionICBC = 2131628264;
			
			// aapt resource value: 0x7f0e10e9
			public static int paymentOptionDigitalWallet = 2131628265;
			
			// aapt resource value: 0x7f0e10ea
			public static int paymentOptionOTH = 2131628266;
			
			// aapt resource value: 0x7f0e10eb
			public static int paymentOptionPaymentTower = 2131628267;
			
			// aapt resource value: 0x7f0e10ec
			public static int paymentOptionEtisalat = 2131628268;
			
			// aapt resource value: 0x7f0e10ed
			public static int ewpsAndGuessMissingCategory = 2131628269;
			
			// aapt resource value: 0x7f0e10ee
			public static int giftCardProcessingTitle = 2131628270;
			
			// aapt resource value: 0x7f0e10ef
			public static int giftCardTitle = 2131628271;
			
			// aapt resource value: 0x7f0e10f1
			public static int samplingItemScanUnknownProduct = 2131628273;
			
			// aapt resource value: 0x7f0e10f2
			public static int scaleErrorOverWeight = 2131628274;
			
			// aapt resource value: 0x7f0e10f3
			public static int scaleErrorUnreachable = 2131628275;
			
			// aapt resource value: 0x7f0e10f6
			public static int scanMultipleCartEditModeTitle = 2131628278;
			
			// aapt resource value: 0x7f0e10f7
			public static int scan_cart_view_code = 2131628279;
			
			// aapt resource value: 0x7f0e10f8
			public static int admin_scan_cart_view_code = 2131628280;
			
			// aapt resource value: 0x7f0e10f9
			public static int more_than_one_code = 2131628281;
			
			// aapt resource value: 0x7f0e10fa
			public static int scan_multiple_view_remove_code = 2131628282;
			
			// aapt resource value: 0x7f0e10fb
			public static int remove_cart_view_code = 2131628283;
			
			// aapt resource value: 0x7f0e10fc
			public static int scan_items_view_code = 2131628284;
			
			// aapt resource value: 0x7f0e10fd
			public static int verify_cart_view_code = 2131628285;
			
			// aapt resource value: 0x7f0e10fe
			public static int markdownItemDescription = 2131628286;
			
			// aapt resource value: 0x7f0e10ff
			public static int ageRestrictionApproval_Title = 2131628287;
			
			// aapt resource value: 0x7f0e1100
			public static int ageRestrictionApproval_Text = 2131628288;
			
			// aapt resource value: 0x7f0e1101
			public static int securityTagRemoval_Title = 2131628289;
			
			// aapt resource value: 0x7f0e1102
			public static int securityTagRemoval_Text = 2131628290;
			
			// aapt resource value: 0x7f0e1103
			public static int securityTagRemoval_Title2 = 2131628291;
			
			// aapt resource value: 0x7f0e1104
			public static int securityTagRemoval_Text2 = 2131628292;
			
			// aapt resource value: 0x7f0e1105
			public static int trackedShopper_Title = 2131628293;
			
			// aapt resource value: 0x7f0e1106
			public static int trackedShopper_Text = 2131628294;
			
			// aapt resource value: 0x7f0e1107
			public static int trackedShopper_Title2 = 2131628295;
			
			// aapt resource value: 0x7f0e1108
			public static int trackedShopper_Text2 = 2131628296;
			
			// aapt resource value: 0x7f0e1109
			public static int clearSearch = 2131628297;
			
			// aapt resource value: 0x7f0e110a
			public static int customerTrustLevelTitle = 2131628298;
			
			// aapt resource value: 0x7f0e110b
			public static int currentPrice = 2131628299;
			
			// aapt resource value: 0x7f0e110c
			public static int newPrice = 2131628300;
			
			// aapt resource value: 0x7f0e110d
			public static int priceOverrideTitle = 2131628301;
			
			// aapt resource value: 0x7f0e110e
			public static int byobDialogTitle = 2131628302;
			
			// aapt resource value: 0x7f0e110f
			public static int chooseIpConnect = 2131628303;
			
			// aapt resource value: 0x7f0e1110
			public static int invalidIp = 2131628304;
			
			// aapt resource value: 0x7f0e1111
			public static int saveIp = 2131628305;
			
			// aapt resource value: 0x7f0e1112
			public static int ipHint = 2131628306;
			
			// aapt resource value: 0x7f0e1113
			public static int itemErrorsTitle = 2131628307;
			
			// aapt resource value: 0x7f0e1114
			public static int sortScanningOrder = 2131628308;
			
			// aapt resource value: 0x7f0e1115
			public static int sortAlphabetically = 2131628309;
			
			// aapt resource value: 0x7f0e1116
			public static int sortReliability = 2131628310;
			
			// aapt resource value: 0x7f0e1117
			public static int sortTotalPrice = 2131628311;
			
			// aapt resource value: 0x7f0e1118
			public static int updatingTotals = 2131628312;
			
			// aapt resource value: 0x7f0e1119
			public static int totalVatIncluded = 2131628313;
			
			// aapt resource value: 0x7f0e111a
			public static int totalVatExcluded = 2131628314;
			
			// aapt resource value: 0x7f0e111b
			public static int totalDiscount = 2131628315;
			
			// aapt resource value: 0x7f0e111c
			public static int change = 2131628316;
			
			// aapt resource value: 0x7f0e111d
			public static int price = 2131628317;
			
			// aapt resource value: 0x7f0e111e
			public static int department = 2131628318;
			
			// aapt resource value: 0x7f0e111f
			public static int recommendedItemsTitle = 2131628319;
			
			// aapt resource value: 0x7f0e1120
			public static int next = 2131628320;
			
			// aapt resource value: 0x7f0e1121
			public static int orderTabStatus = 2131628321;
			
			// aapt resource value: 0x7f0e1122
			public static int orderTabProducts = 2131628322;
			
			// aapt resource value: 0x7f0e1123
			public static int orderTabInterventions = 2131628323;
			
			// aapt resource value: 0x7f0e1124
			public static int ewpsAndGuessTitle = 2131628324;
			
			// aapt resource value: 0x7f0e1125
			public static int splitBillEnabled = 2131628325;
			
			// aapt resource value: 0x7f0e1126
			public static int share = 2131628326;
			
			// aapt resource value: 0x7f0e1127
			public static int taxInvoice = 2131628327;
			
			// aapt resource value: 0x7f0e1128
			public static int regularInvoice = 2131628328;
			
			// aapt resource value: 0x7f0e1129
			public static int byobBannerTitle = 2131628329;
			
			// aapt resource value: 0x7f0e112a
			public static int byobBannerSubTitle = 2131628330;
			
			// aapt resource value: 0x7f0e112b
			public static int managerApprovalDescription = 2131628331;
			
			// aapt resource value: 0x7f0e112c
			public static int wellDone = 2131628332;
			
			// aapt resource value: 0x7f0e112d
			public static int rateTitle = 2131628333;
			
			// aapt resource value: 0x7f0e112e
			public static int rateCardTitle = 2131628334;
			
			// aapt resource value: 0x7f0e112f
			public static int rateCommentHint = 2131628335;
			
			// aapt resource value: 0x7f0e1130
			public static int finish = 2131628336;
			
			// aapt resource value: 0x7f0e1131
			public static int viewInvoice = 2131628337;
			
			// aapt resource value: 0x7f0e1132
			public static int delete = 2131628338;
			
			// aapt resource value: 0x7f0e1133
			public static int samplingScanInstruction = 2131628339;
			
			// aapt resource value: 0x7f0e1134
			public static int samplingRecentSamples = 2131628340;
			
			// aapt resource value: 0x7f0e1135
			public static int samplingCartTypeCart = 2131628341;
			
			// aapt resource value: 0x7f0e1136
			public static int samplingCartTypeBasket = 2131628342;
			
			// aapt resource value: 0x7f0e1137
			public static int scanApprovalCode = 2131628343;
			
			// aapt resource value: 0x7f0e1138
			public static int save = 2131628344;
			
			// aapt resource value: 0x7f0e1139
			public static int serverAddressHint = 2131628345;
			
			// aapt resource value: 0x7f0e113a
			public static int proxyHint = 2131628346;
			
			// aapt resource value: 0x7f0e113b
			public static int feedbackSent = 2131628347;
			
			// aapt resource value: 0x7f0e113c
			public static int unapprovedInterventionTitle = 2131628348;
			
			// aapt resource value: 0x7f0e113d
			public static int unapprovedInterventionCardTitle = 2131628349;
			
			// aapt resource value: 0x7f0e113e
			public static int unapprovedInterventionCardDescription = 2131628350;
			
			// aapt resource value: 0x7f0e113f
			public static int unapprovedInterventionContinue = 2131628351;
			
			// aapt resource value: 0x7f0e1140
			public static int verify_multiple_view_code = 2131628352;
			
			// aapt resource value: 0x7f0e1141
			public static int ageRestrictionApproval_Title2 = 2131628353;
			
			// aapt resource value: 0x7f0e1142
			public static int ageRestrictionApproval_Text2 = 2131628354;
			
			// aapt resource value: 0x7f0e1143
			public static int quantityMinus = 2131628355;
			
			// aapt resource value: 0x7f0e1144
			public static int quantityPlus = 2131628356;
			// aapt resource value: 0x7f0e2002
			public static int backToOrder = 2131632130;
			// aapt resource value: 0x7f0e3000
			public static int transactionValidationOverweight = 2131636224;
			
			// aapt resource value: 0x7f0e3001
			public static int transactionValidationUnderweight = 2131636225;
			
			// aapt resource value: 0x7f0e8000
			public static int @override = 2131656704;
			
			// aapt resource value: 0x7f0e8001
			public static int itemInfoAverageWeight = 2131656705;
			
			// aapt resource value: 0x7f0e8002
			public static int itemInfoStd = 2131656706;
			
			// aapt resource value: 0x7f0e8003
			public static int adminProductsStarter = 2131656707;
			
			// aapt resource value: 0x7f0e8004
			public static int adminProductsInfo = 2131656708;
			
			// aapt resource value: 0x7f0e8005
			public static int itemErrorAction = 2131656709;
			
			// aapt resource value: 0x7f0e8006
			public static int toggleOn = 2131656710;
			
			// aapt resource value: 0x7f0e8007
			public static int toggleOff = 2131656711;
			
			// aapt resource value: 0x7f0e8008
			public static int waveBoxOnline = 2131656712;
			
			// aapt resource value: 0x7f0e8009
			public static int waveBoxOffline = 2131656713;
			
			// aapt resource value: 0x7f0e800a
			public static int samplingSelectSample = 2131656714;
			
			// aapt resource value: 0x7f0e800b
			public static int rateHeaderTitle = 2131656715;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f0f0000
			public static int StatusBarThemed = 2131689472;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			// aapt resource value: { 0x1010264,0x7f03000f,0x7f030010,0x7f030011,0x7f030012,0x7f030013 }
			public static int[] AutoCompleteDropdownView = new int[] {
					16843364, 2130903055, 2130903056, 2130903057, 2130903058, 2130903059};
			
			// aapt resource value: 0
			public static int AutoCompleteDropdownView_android_imeOptions = 0;
			
			// aapt resource value: 1
			public static int AutoCompleteDropdownView_editTextSize = 1;
			
			// aapt resource value: 2
			public static int AutoCompleteDropdownView_editableTextColor = 2;
			
			// aapt resource value: 3
			public static int AutoCompleteDropdownView_hint = 3;
			
			// aapt resource value: 4
			public static int AutoCompleteDropdownView_hintTextColor = 4;
			
			// aapt resource value: 5
			public static int AutoCompleteDropdownView_hintTextSize = 5;
			
			// aapt resource value: { 0x7f030000,0x7f030001,0x7f030008,0x7f030009,0x7f03000a,0x7f03000b,0x7f03000c,0x7f03000d,0x7f03000e,0x7f03001d,0x7f030020,0x7f030021 }
			public static int[] DropdownView = new int[] {
					2130903040, 2130903041, 2130903048, 2130903049, 2130903050, 2130903051, 2130903052, 2130903053, 2130903054, 2130903069, 2130903072, 2130903073};
			
			// aapt resource value: 0
			public static int DropdownView_arrowImageColor = 0;
			
			// aapt resource value: 1
			public static int DropdownView_arrowImageSize = 1;
			
			// aapt resource value: 2
			public static int DropdownView_dividerColor = 2;
			
			// aapt resource value: 3
			public static int DropdownView_dropdownBackgroundColor = 3;
			
			// aapt resource value: 4
			public static int DropdownView_dropdownBorderColor = 4;
			
			// aapt resource value: 5
			public static int DropdownView_dropdownItemHeight = 5;
			
			// aapt resource value: 6
			public static int DropdownView_dropdownItemTextColor = 6;
			
			// aapt resource value: 7
			public static int DropdownView_dropdownItemTextSize = 7;
			
			// aapt resource value: 8
			public static int DropdownView_dropdownVerticalOffset = 8;
			
			// aapt resource value: 9
			public static int DropdownView_reverseHorizontalDirection = 9;
			
			// aapt resource value: 10
			public static int DropdownView_showBorder = 10;
			
			// aapt resource value: 11
			public static int DropdownView_showDivider = 11;
			
			// aapt resource value: { 0x7f030006,0x7f030014 }
			public static int[] SmartCheckBox = new int[] {
					2130903046, 2130903060};
			
			// aapt resource value: 0
			public static int SmartCheckBox_checkBoxColor = 0;
			
			// aapt resource value: 1
			public static int SmartCheckBox_key = 1;
			
			// aapt resource value: { 0x7f030003,0x7f030007,0x7f03001b,0x7f03001c,0x7f030022 }
			public static int[] SmartCurrencyTextView = new int[] {
					2130903043, 2130903047, 2130903067, 2130903068, 2130903074};
			
			// aapt resource value: 0
			public static int SmartCurrencyTextView_bold = 0;
			
			// aapt resource value: 1
			public static int SmartCurrencyTextView_decimalScale = 1;
			
			// aapt resource value: 2
			public static int SmartCurrencyTextView_resizeDecimal = 2;
			
			// aapt resource value: 3
			public static int SmartCurrencyTextView_resizeFromLength = 3;
			
			// aapt resource value: 4
			public static int SmartCurrencyTextView_symbolScale = 4;
			
			// aapt resource value: { 0x7f030003,0x7f030018,0x7f030019,0x7f030029 }
			public static int[] SmartDescriptionedTextView = new int[] {
					2130903043, 2130903064, 2130903065, 2130903081};
			
			// aapt resource value: 0
			public static int SmartDescriptionedTextView_bold = 0;
			
			// aapt resource value: 1
			public static int SmartDescriptionedTextView_postfix = 1;
			
			// aapt resource value: 2
			public static int SmartDescriptionedTextView_prefix = 2;
			
			// aapt resource value: 3
			public static int SmartDescriptionedTextView_valueToIgnorePostfix = 3;
			
			// aapt resource value: { 0x7f03001e,0x7f03001f }
			public static int[] SmartDropdownView = new int[] {
					2130903070, 2130903071};
			
			// aapt resource value: 0
			public static int SmartDropdownView_selectedItemTextColor = 0;
			
			// aapt resource value: 1
			public static int SmartDropdownView_selectedItemTextSize = 1;
			
			// aapt resource value: { 0x7f030014 }
			public static int[] SmartEditText = new int[] {
					2130903060};
			
			// aapt resource value: 0
			public static int SmartEditText_key = 0;
			
			// aapt resource value: { 0x7f030017 }
			public static int[] SmartPlaceHolderTextView = new int[] {
					2130903063};
			
			// aapt resource value: 0
			public static int SmartPlaceHolderTextView_placeHolderKey = 0;
			
			// aapt resource value: { 0x7f030015,0x7f030016 }
			public static int[] SmartScalableTextView = new int[] {
					2130903061, 2130903062};
			
			// aapt resource value: 0
			public static int SmartScalableTextView_maxTextSize = 0;
			
			// aapt resource value: 1
			public static int SmartScalableTextView_minFontScale = 1;
			
			// aapt resource value: { 0x7f030002,0x7f030004,0x7f030005,0x7f03001a,0x7f030023,0x7f030024,0x7f030025,0x7f030026,0x7f030027,0x7f030028 }
			public static int[] SmartTextToggleButton = new int[] {
					2130903042, 2130903044, 2130903045, 2130903066, 2130903075, 2130903076, 2130903077, 2130903078, 2130903079, 2130903080};
			
			// aapt resource value: 0
			public static int SmartTextToggleButton_backgroundColor = 0;
			
			// aapt resource value: 1
			public static int SmartTextToggleButton_borderColor = 1;
			
			// aapt resource value: 2
			public static int SmartTextToggleButton_borderWidth = 2;
			
			// aapt resource value: 3
			public static int SmartTextToggleButton_radius = 3;
			
			// aapt resource value: 4
			public static int SmartTextToggleButton_textColor = 4;
			
			// aapt resource value: 5
			public static int SmartTextToggleButton_textColorChecked = 5;
			
			// aapt resource value: 6
			public static int SmartTextToggleButton_textOff = 6;
			
			// aapt resource value: 7
			public static int SmartTextToggleButton_textOn = 7;
			
			// aapt resource value: 8
			public static int SmartTextToggleButton_textSize = 8;
			
			// aapt resource value: 9
			public static int SmartTextToggleButton_toggleCheckedBackgroundColor = 9;
			
			// aapt resource value: { 0x7f030014 }
			public static int[] SmartTextView = new int[] {
					2130903060};
			
			// aapt resource value: 0
			public static int SmartTextView_key = 0;
			
			// aapt resource value: 0
			public static int SmartAutoCompleteTextView_key = 0;
			
			// aapt resource value: { 0x7f03002a }
			public static int[] WaveAnimationView = new int[] {
					2130903082};
			
			// aapt resource value: 0
			public static int WaveAnimationView_waveColor = 0;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
		
		public class Xml
		{
			// aapt resource value: 0x7f100000
			public static int provider_paths = 2131755008;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}		
	}
}
#pragma warning restore 1591
