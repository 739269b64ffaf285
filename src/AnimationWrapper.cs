/*
 * Groups several Xamanimation animations under one trigger action. Items declared in XAML fill
 * Animations, and Execute starts them all together, completing when every one has finished or
 * immediately if none.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using UXDivers.Grial;
using Xamanimation;
using Xamarin.Forms;

namespace Housing
{
    [ContentProperty(nameof(Animations))]
    public class AnimationWrapper : ITriggerAction
    {
        public AnimationWrapper()
        {
            this.Animations = new Collection<AnimationBase>();
        }

        public Collection<AnimationBase> Animations { get; set; }

        public Task Execute()
        {
            return Task.WhenAll(this.Animations.Select(x => x.Begin()));
        }
    }
}
