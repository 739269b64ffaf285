// Stand-in for the Grial UI kit's AnimatedBackgroundColor behavior: blends the element's background between two colors by a progress value.
using System;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>
    /// Sets the attached element's BackgroundColor to Start at Progress 0 and End at Progress 1;
    /// when IsSymmetric, a negative progress counts like its positive value.
    /// </summary>
    public class AnimatedBackgroundColor : Behavior<VisualElement>
    {
        public static readonly BindableProperty StartProperty =
            BindableProperty.Create(nameof(Start), typeof(Color), typeof(AnimatedBackgroundColor), Color.Default, propertyChanged: Update);

        public static readonly BindableProperty EndProperty =
            BindableProperty.Create(nameof(End), typeof(Color), typeof(AnimatedBackgroundColor), Color.Default, propertyChanged: Update);

        public static readonly BindableProperty IsSymmetricProperty =
            BindableProperty.Create(nameof(IsSymmetric), typeof(bool), typeof(AnimatedBackgroundColor), false, propertyChanged: Update);

        public static readonly BindableProperty ProgressProperty =
            BindableProperty.Create(nameof(Progress), typeof(double), typeof(AnimatedBackgroundColor), 0d, propertyChanged: Update);

        VisualElement _element;

        public Color Start
        {
            get => (Color)GetValue(StartProperty);
            set => SetValue(StartProperty, value);
        }

        public Color End
        {
            get => (Color)GetValue(EndProperty);
            set => SetValue(EndProperty, value);
        }

        public bool IsSymmetric
        {
            get => (bool)GetValue(IsSymmetricProperty);
            set => SetValue(IsSymmetricProperty, value);
        }

        public double Progress
        {
            get => (double)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            _element = bindable;
            Apply();
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            _element = null;
            base.OnDetachingFrom(bindable);
        }

        static void Update(BindableObject bindable, object oldValue, object newValue)
        {
            ((AnimatedBackgroundColor)bindable).Apply();
        }

        void Apply()
        {
            if (_element == null || Start.IsDefault || End.IsDefault)
                return;

            var progress = IsSymmetric ? Math.Abs(Progress) : Progress;
            var t = Math.Max(0, Math.Min(1, progress));
            _element.BackgroundColor = new Color(
                Start.R + (End.R - Start.R) * t,
                Start.G + (End.G - Start.G) * t,
                Start.B + (End.B - Start.B) * t,
                Start.A + (End.A - Start.A) * t);
        }
    }
}
