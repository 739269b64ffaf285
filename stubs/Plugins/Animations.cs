// Stand-in for Xamanimation: an animation just gives its target the end values and completes.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamanimation
{
    public interface ITriggerAction
    {
        Task Execute();
    }

    public abstract class AnimationBase
    {
        public VisualElement Target { get; set; }

        public Task Begin() => BeginAnimation();

        protected abstract Task BeginAnimation();
    }

    public class TranslateToAnimation : AnimationBase
    {
        public double TranslateX { get; set; }
        public double TranslateY { get; set; }

        /// <summary>
        /// Jumps straight to the end values, whereas Xamanimation moves the target there over time.
        /// </summary>
        protected override Task BeginAnimation()
        {
            Target.TranslationX = TranslateX;
            Target.TranslationY = TranslateY;
            return Task.CompletedTask;
        }
    }
}
