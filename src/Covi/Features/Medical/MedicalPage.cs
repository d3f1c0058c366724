using System;
using Covi.Features.MedicalChangeStatus;
using Covi.Features.MedicalCodeSharing.Components.ShareButton;
using Covi.Features.MedicalCodeSharing.Components.Title;
using Covi.Features.MedicalLogin.Components.LogIn;
using ReactiveUI;
using Xamarin.Forms;

namespace Covi.Features.Medical
{
    public class MedicalPage : ContentPage
    {
        private IDisposable _stepSubscription;

        public MedicalPage()
        {
            SetDynamicResource(StyleProperty, "ContentPageStyle");
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            _stepSubscription?.Dispose();
            if (BindingContext is MedicalViewModel viewModel)
            {
                _stepSubscription = viewModel.WhenAnyValue(x => x.Step).Subscribe(step => Content = CreateContent(viewModel, step));
            }
        }

        private static View CreateContent(MedicalViewModel viewModel, MedicalFlowStep step)
        {
            switch (step)
            {
                case MedicalFlowStep.LogIn:
                    return new MedicalLogInView { BindingContext = viewModel.LogIn };
                case MedicalFlowStep.ChangeStatus:
                    return new MedicalChangeStatusView { BindingContext = viewModel.ChangeStatus };
                case MedicalFlowStep.CodeSharing:
                    return new StackLayout { Children = { new TitleSharingView(), new ShareButtonView() } };
                default:
                    return null;
            }
        }
    }
}
