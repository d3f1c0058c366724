/*
 * Xamarin.Forms content view whose constructor only builds its layout through InitializeComponent.
 */
using Xamarin.Forms;

namespace Covi.Features.UserDeleteAccount.Components
{
	public partial class DeleteAccountView : ContentView
	{
		public DeleteAccountView()
		{
			InitializeComponent();
		}
	}
}
