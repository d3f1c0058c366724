/*
 * Xamarin.Forms page code-behind; its layout comes from the XAML markup.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;

using ReactiveUI;

using Covi.Features.Polls.Resources;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace Covi.Features.Polls
{
	public partial class PollsPage : ContentPage
	{
		public PollsPage ()
		{
			// Builds the page from XAML; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
