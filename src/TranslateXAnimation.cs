/*
 * Animates only horizontal translation, keeping the target's current vertical offset. Execute lets
 * it run as a trigger action.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UXDivers.Grial;
using Xamanimation;

namespace Housing
{
	public class TranslateXAnimation : TranslateToAnimation, ITriggerAction
    {
		public Task Execute()
		{
			return this.BeginAnimation();
        }

        protected override Task BeginAnimation()
        {
            // TranslationY is copied just before starting, so the base animation leaves Y where it
            // is.
            this.TranslateY = this.Target.TranslationY;
            return base.BeginAnimation();
        }
    }
}
