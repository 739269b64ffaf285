/*
 * Builds the dialog and notification resource dictionary in code. It adds fixed sizes and layout
 * values first, then styles whose setters either copy a resource found right away or point at a
 * DynamicResource key resolved when the style is applied.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Housing
{
	[XamlFilePath("Controls\\Popups\\Resources\\DialogsResources.xaml")]
	public partial class DialogsResources : Xamarin.Forms.ResourceDictionary
	{
		public DialogsResources ()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// Order matters: CustomActionSheetFontSize is added above the styles that read it through
        /// StaticSetter.
        /// </summary>
        private void InitializeComponent()
        {
            this.Add("DialogsCloseWhenBackgroundIsClicked", false);
            this.Add("DialogsIconsSize", (double)22);
            this.Add("CustomActionSheetPositioning", global::Xamarin.Forms.LayoutOptions.End);
            this.Add("CustomActionSheetFontSize", (double)16);
            this.Add("DialogsVerticalPositioning", global::Xamarin.Forms.LayoutOptions.Center);
            this.Add("DialogsIsSeparatorVisible", true);
            this.Add("DialogsTitleFontSize", (double)16);
            this.Add("DialogsBodyFontSize", (double)16);
            this.Add("NotificationsVerticalPositioning", global::Xamarin.Forms.LayoutOptions.Start);
            this.Add("NotificationsFontSize", (double)14);
            this.Add("NotificationsIconSize", (double)40);
            this.Add("NotificationsPadding", new global::Xamarin.Forms.Thickness(20));

            var customActionSheetStyle = new Style(typeof(VisualElement));
            customActionSheetStyle.Setters.Add(DynamicSetter(VisualElement.BackgroundColorProperty, "CustomActionSheetBackgroundColor"));
            customActionSheetStyle.Setters.Add(DynamicSetter(global::UXDivers.Grial.Effects.BackgroundGradientProperty, "CustomActionSheetGradient"));
            this.Add("CustomActionSheetStyle", customActionSheetStyle);

            var listViewStyle = new Style(typeof(ListView));
            listViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            listViewStyle.Setters.Add(new Setter { Property = ListView.SeparatorVisibilityProperty, Value = SeparatorVisibility.None });
            listViewStyle.Setters.Add(new Setter { Property = ListView.RowHeightProperty, Value = 55 });
            this.Add("CustomActionSheetListViewStyle", listViewStyle);

            var titleStyle = new Style(typeof(Label));
            titleStyle.Setters.Add(DynamicSetter(Label.TextColorProperty, "CustomActionSheetTextColor"));
            titleStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            titleStyle.Setters.Add(StaticSetter(Label.FontSizeProperty, "CustomActionSheetFontSize"));
            titleStyle.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation });
            titleStyle.Setters.Add(StaticSetter(Label.FontFamilyProperty, "AppBoldFontFamily"));
            titleStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            this.Add("CustomActionSheetTitleStyle", titleStyle);

            var labelStyle = new Style(typeof(Label)) { BasedOn = (Style)FindStaticResource("LabelBoldStyle") };
            labelStyle.Setters.Add(DynamicSetter(Label.TextColorProperty, "CustomActionSheetTextColor"));
            labelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            labelStyle.Setters.Add(StaticSetter(Label.FontSizeProperty, "CustomActionSheetFontSize"));
            labelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            labelStyle.Setters.Add(DynamicSetter(Label.HorizontalTextAlignmentProperty, "LayoutDirectionHorizontalTextAlignment"));
            labelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            labelStyle.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation });
            this.Add("CustomActionSheetLabelStyle", labelStyle);

            var iconStyle = new Style(typeof(Label)) { BasedOn = (Style)FindStaticResource("FontIcon") };
            iconStyle.Setters.Add(StaticSetter(Label.FontSizeProperty, "CustomActionSheetFontSize"));
            iconStyle.Setters.Add(DynamicSetter(Label.TextColorProperty, "CustomActionSheetTextColor"));
            this.Add("CustomActionSheetIconStyle", iconStyle);

            var primaryActionButtonStyle = CreateDialogButtonStyle("PrimaryActionButtonStyle");
            primaryActionButtonStyle.Setters.Add(DynamicSetter(View.MarginProperty, "DialogsButtonMargin"));
            this.Add("DialogPrimaryActionButtonStyle", primaryActionButtonStyle);

            this.Add("DialogSecondaryActionButtonStyle", CreateDialogButtonStyle("SecondaryActionButtonStyle"));
            this.Add("DialogSaveButtonStyle", CreateDialogButtonStyle("SaveButtonStyle"));
            this.Add("DialogDeleteButtonStyle", CreateDialogButtonStyle("DeleteButtonStyle"));
            this.Add("DialogOutlineInverseButtonStyle", CreateDialogButtonStyle("OutlineInverseButtonStyle"));
            this.Add("DialogOutlineButtonStyle", CreateDialogButtonStyle("OutlineButtonStyle"));
            this.Add("DialogPrimaryActionOutlineButtonStyle", CreateDialogButtonStyle("PrimaryActionOutlineButtonStyle"));
            this.Add("DialogSecondaryActionOutlineButtonStyle", CreateDialogButtonStyle("SecondaryActionOutlineButtonStyle"));
            this.Add("DialogSaveOutlineButtonStyle", CreateDialogButtonStyle("SaveOutlineButtonStyle"));
            this.Add("DialogDeleteOutlineButtonStyle", CreateDialogButtonStyle("DeleteOutlineButtonStyle"));
        }

        private Style CreateDialogButtonStyle(string basedOnKey)
        {
            var style = new Style(typeof(Button)) { BasedOn = (Style)FindStaticResource(basedOnKey) };
            style.Setters.Add(DynamicSetter(VisualElement.HeightRequestProperty, "DialogsButtonHeightRequest"));
            style.Setters.Add(DynamicSetter(Button.CornerRadiusProperty, "DialogsButtonCornerRadius"));
            style.Setters.Add(DynamicSetter(VisualElement.WidthRequestProperty, "DialogsButtonWidthRequest"));
            return style;
        }

        /// <summary>
        /// Stores a DynamicResource, so the value follows whatever the key holds at run time, even
        /// if the key is added later.
        /// </summary>
        private static Setter DynamicSetter(BindableProperty property, string key)
        {
            return new Setter { Property = property, Value = new DynamicResource(key) };
        }

        private Setter StaticSetter(BindableProperty property, string key)
        {
            return new Setter { Property = property, Value = FindStaticResource(key) };
        }

        private object FindStaticResource(string key)
        {
            // Lookup tries this dictionary first, then Application.Current.Resources; a key found
            // in neither throws KeyNotFoundException and stops construction.
            if (this.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
	}
}
