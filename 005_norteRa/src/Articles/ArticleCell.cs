/*
 * Renders one article as a list row and supplies a one-way converter from raw image bytes to an
 * image source. ArticleCell lays out a fixed thumbnail, a title, a favorite count beside a star
 * icon, and a trailing tap icon in a single horizontal row. Its labels get their text through
 * bindings, so each row shows whatever item the list assigns as its BindingContext.
 */
using System;
using Xamarin.Forms;
using System.IO;

namespace norteRa.Articles
{
	public class ByteToImageFieldConverter : IValueConverter
	{
		public ByteToImageFieldConverter ()
		{
		}

		/// <summary>
		/// A null value gives a null source. Any non-null value is cast to byte[], so a value of
		/// another type throws InvalidCastException.
		/// </summary>
		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			
			ImageSource imageSource = null;
			if (value != null) {
				byte[] imageAsBytes = (byte[])value;
				// The factory builds a new MemoryStream over the same bytes each time it runs, so
				// the image can be loaded more than once without reusing a consumed stream.
				imageSource = ImageSource.FromStream (() => new MemoryStream (imageAsBytes));
			}
			return imageSource;
		}

		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Conversion runs one way only, so this converter cannot be used in a TwoWay binding.
			throw new NotSupportedException ();
		}
	}

	public class ArticleCell : ViewCell
	{
		public ArticleCell ()
		{



			#region "thumb"
			var thumb = new Image {
				HeightRequest=50,
				WidthRequest=50,
				Aspect=Aspect.AspectFill,
				HorizontalOptions=LayoutOptions.Center,
				VerticalOptions=LayoutOptions.Center
			};


			// The thumbnail is a fixed asset and is not bound, so every row shows the same
			// picture.
			thumb.Source = "photo.png";
			#endregion


			#region "texts"

			var titleLbl = new Label {
				FontFamily = "HelveticaNeue-Medium",
				FontSize = 18,
				TextColor = Color.Black,
			};
			// "Title" and "FavoriteCount" are looked up on the row's BindingContext, which is the
			// list item; a missing property leaves the label empty.
			titleLbl.SetBinding (Label.TextProperty, "Title");



			var favLbl = new Label {
				FontSize = 12,
				TextColor = Color.Gray
			};
			favLbl.SetBinding (Label.TextProperty, "FavoriteCount");



			var imgFav = new Image { Source = "star.png", HeightRequest = 12, WidthRequest = 12 };

			var favLayout = new StackLayout { 
				Orientation = StackOrientation.Horizontal,
				Spacing = 3,
				Children={
					imgFav,
					favLbl
				}
			};


			// FillAndExpand lets the text column take the leftover width, which pushes imgOpen to
			// the right edge.
			var layoutTexts = new StackLayout { 
				Children={ titleLbl, favLayout },
				Spacing=0,
				Padding=new Thickness(10,0,0,0),
				HorizontalOptions=LayoutOptions.FillAndExpand 
			};



			#endregion

			#region "open"
			var imgOpen = new Image{ Source = "tap.png", HorizontalOptions = LayoutOptions.End, HeightRequest=12};
			#endregion


			var stackView = new StackLayout { 
				Spacing=0,
				Padding=new Thickness(10,5,10,5),
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children={
					thumb,
					layoutTexts,
					imgOpen
				}
			};






			View = stackView;
		}
	}
}
