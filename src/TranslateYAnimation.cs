/*
 * Animates only vertical translation. Before starting, it copies the target's current TranslationX
 * so the horizontal offset stays where it is.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UXDivers.Grial;
using Xamanimation;

namespace Housing
{
	public class TranslateYAnimation : TranslateToAnimation, ITriggerAction
    {
		public Task Execute()
		{
			return this.BeginAnimation();
		}

        protected override Task BeginAnimation()
        {
            this.TranslateX = this.Target.TranslationX;
            return base.BeginAnimation();
        }
    }
}
