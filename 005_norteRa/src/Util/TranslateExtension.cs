/*
 * Supplies localized text to XAML: the markup extension uses its Text as a key into the embedded
 * resource set and returns the matching string.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace norteRa.Util
{
	[ContentProperty("Text")]
	public class TranslateExtension : IMarkupExtension
	{
        readonly CultureInfo ci;  
		const string ResourceId = "norteRa.AppResources";

		public TranslateExtension()
		{
            
		}


      

		public string Text { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			if (Text == null)
			{
				return string.Empty;
			}

            
			ResourceManager resmgr = new ResourceManager(ResourceId,
				typeof(TranslateExtension).GetTypeInfo().Assembly);

			var translation = resmgr.GetString(Text, ci);

			// A missing key falls back to the key itself, so untranslated labels still show text
			// instead of a blank.
			if (translation == null)
			{
                translation = Text;
			}
			return translation;
		}
	}
}
