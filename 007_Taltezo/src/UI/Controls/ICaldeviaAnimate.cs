/*
 * Control contract with two calls, Animate and ForceDisplay, handed to ICaldeviaAnimator.
 */
namespace Taltezo.UI.Controls
{
	public interface ICaldeviaAnimate
	{
		void Animate();
		void ForceDisplay();
	}
}
