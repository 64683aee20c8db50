/*
 * Code-behind for the home page; its constructor only builds the user interface declared in XAML.
 */
using Xamarin.Forms;


using Xamarin.Forms.Xaml;
using XLabs.Forms;

namespace norteRa.Home
{
	public partial class HomePage : ContentPage
	{
		
    		
			public HomePage()
			{
				InitializeComponent ();
                
                        
				
			}

    	
    	
    	
    	
	}
   

}
