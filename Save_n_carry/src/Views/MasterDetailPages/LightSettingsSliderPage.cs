// Written for this repo (the page was missing): slider for a light sensor threshold (sun protection or dusk)
// with Cancel and Save, opened as popup or as page by BTEquipmentSettingsViewModel; it closes the way it was
// opened.
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Save_n_carry.Models.CustomElements;
using Save_n_carry.Models.Helper;
using Save_n_carry.ViewModels.MasterDetailPages;
using System.Linq;
using Xamarin.Forms;

namespace Save_n_carry.Views.MasterDetailPages
{
    public class LightSettingsSliderPage : PopupPage
    {
        public LightSettingsSliderPage(EquipmentSettingsSaveTarget Target, double Value)
        {
            LightSettingsSliderViewModel viewModel = new LightSettingsSliderViewModel(Target, Value);
            viewModel.CloseRequested += async (s, e) =>
            {
                // The check is made at close time. The page must still be on the popup stack when
                // it was shown as a popup, or the normal navigation stack is popped instead.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                    await Navigation.PopPopupAsync();
                else
                    await Navigation.PopAsync();
            };

            var headline = new Label { FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
            // nameof keeps each binding path in step with the view model's property names.
            headline.SetBinding(Label.TextProperty, nameof(viewModel.Headline));

            // Maximum must be set before Minimum. A Slider starts at 0..1 and rejects a Minimum
            // above its current Maximum, so the other order throws for a range like 10..100. These
            // values are read only once, so later changes to viewModel.Slider never reach the
            // slider.
            var slider = new GradientSlider
            {
                Maximum = viewModel.Slider.SliderMaximum,
                Minimum = viewModel.Slider.SliderMinimum,
                Transparency = viewModel.Slider.Transparency
            };
            // TwoWay sends each drag back to SliderValue, so Save sees the value the user chose.
            slider.SetBinding(Slider.ValueProperty, nameof(viewModel.SliderValue), BindingMode.TwoWay);

            var value = new Label { FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
            value.SetBinding(Label.TextProperty, nameof(viewModel.ValueText));

            var cancel = new Button();
            cancel.SetBinding(Button.TextProperty, nameof(viewModel.CancelButtonText));
            cancel.SetBinding(Button.CommandProperty, nameof(viewModel.CancelCommand));
            var save = new Button();
            save.SetBinding(Button.TextProperty, nameof(viewModel.SaveButtonText));
            save.SetBinding(Button.CommandProperty, nameof(viewModel.SaveCommand));

            var frame = new Frame
            {
                Margin = new Thickness(20),
                VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout
                {
                    Children =
                    {
                        headline,
                        slider,
                        value,
                        new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Children = { cancel, save } }
                    }
                }
            };
            frame.SetDynamicResource(VisualElement.StyleProperty, "OEMFrameItemStyle");
            Content = frame;
            // Set last. The bindings above have no source until this line, and they all resolve
            // here.
            BindingContext = viewModel;
        }
    }
}
