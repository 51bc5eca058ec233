/*
 * Adapts a list of ItemErrorDto entries to a ListView, wrapping the caller's list itself, so
 * inserts and appends change that list. Entries with an empty description become offline
 * barcode/error rows, and all others become basket-calculation rows with an image. When the first
 * entry is an offline one, the constructor inserts a localized header entry at index 0, and row 0
 * is styled as column titles.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;


namespace com.mivalin.android.core
{
	public class ItemErrorListAdapter : BaseAdapter
	{
		readonly List<Shared.ItemErrorDto> mDataSource;

		readonly LayoutInflater mInflater;

		public ItemErrorListAdapter(List<Shared.ItemErrorDto> itemErrors, Context context)
		{
			mDataSource = itemErrors;
			mInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			// For example, [offlineA, offlineB] becomes [header, offlineA, offlineB]. If the first
			// entry has a description, no header is added, even when later entries are offline.
			if (itemErrors.Count > 0)
			{
				Shared.ItemErrorDto error = new Shared.ItemErrorDto();
				var firstError = itemErrors[0];
				if (string.IsNullOrEmpty(firstError.description))
				{
					error.barcode = new com.mivalin.devices.api.SmartBarcode(Shared.LanguageUtils.LocalizedString("errorOfflineListBarcodeText"), com.mivalin.devices.api.BarcodeType.INVALID_BARCODE);
					error.error = Shared.LanguageUtils.LocalizedString("errorOfflineListErrorText");
					// The row text comes from "Title_" plus errorCode, so the header shows the
					// string looked up for "Title_93001", not this error field.
					error.errorCode = 93001;
					mDataSource.Insert(0, error);
				}
			}
		}

		public void AddItems(List<Shared.ItemErrorDto> items)
		{
			// Appending stops at the first item already in the list, using ItemErrorDto equality:
			// adding [C, A, D] when A is present adds only C.
			foreach (var item in items)
			{
				if (mDataSource.Contains(item))
					break;
				mDataSource.Add(item);
			}
			NotifyDataSetChanged();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = mDataSource[position];
			if (string.IsNullOrEmpty(item.description))
			{
				return handleOfflineRowView(position, convertView, parent);
			}
			else
			{
				return handleBasketCalculationErrorRowView(position, convertView, parent);
			}
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return mDataSource[position].barcode.Data;
		}

		public override long GetItemId(int position)
		{
			// The position also serves as the row id.
			return position;
		}
		public override int Count => mDataSource.Count;

		View handleOfflineRowView(int position, View convertView, ViewGroup parent)
		{
			// convertView is not reused, so each call inflates a new row.
			View rowView = mInflater.Inflate(Resource.Layout.offline_list_error_row, parent, false);

			var barcodeTextView = rowView.FindViewById<TextView>(Resource.Id.barcodeTextView);
			var errorTextView = rowView.FindViewById<TextView>(Resource.Id.errorTextView);
			// Hebrew right-aligns both columns, and every other language left-aligns them.
			bool isHebrew = Shared.LanguageUtils.GetLanguage().Equals("he");

			if (isHebrew)
			{
				barcodeTextView.Gravity = GravityFlags.Right;
				errorTextView.Gravity = GravityFlags.Right;
			}
			else
			{
				barcodeTextView.Gravity = GravityFlags.Left;
				errorTextView.Gravity = GravityFlags.Left;
			}

			var error = mDataSource[position];
			barcodeTextView.Text = error.barcode.Data;
			var str = Shared.LanguageUtils.LocalizedString("Title_" + error.errorCode);
			errorTextView.Text = str;

			// Whenever offline rows lead the list, position 0 is the inserted header, so its texts
			// get title styling.
			if (position == 0)
			{
				setTitles(barcodeTextView);
				setTitles(errorTextView);
			}
			return rowView;
		}

		View handleBasketCalculationErrorRowView(int position, View convertView, ViewGroup parent)
		{
			var rowView = mInflater.Inflate(Resource.Layout.basketCalculationErrorRow, parent, false);
			var imageView = rowView.FindViewById<ImageView>(Resource.Id.errorItemDtoImage);
			var descriptionTextView = rowView.FindViewById<TextView>(Resource.Id.errorItemDtoDescription);
			var itemErrorDto = mDataSource[position];
			descriptionTextView.Text = itemErrorDto.description;

			new ImageViewItemAssociator().associate(imageView, itemErrorDto);
			return rowView;
		}

		/// <summary>
		/// Title styling uses 17dip text in the errorSubtitlesColor resource colour.
		/// </summary>
		void setTitles(TextView title)
		{
			title.SetTextSize(Android.Util.ComplexUnitType.Dip,17);
			title.SetTextColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.errorSubtitlesColor)));
		}
	}
}
