/*
 * A repeater view whose items are YAnswer objects, with no added behaviour.
 */
using Xamarin.Forms;
using XLabs.Forms.Controls;

using fenmeRen.Model;

namespace norteRa.QAs
{
	public class AnswerRepeaterView : RepeaterView<YAnswer>
	{
		public AnswerRepeaterView()
		{
		}
	}
}
