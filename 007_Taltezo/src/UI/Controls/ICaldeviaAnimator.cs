/*
 * Animator contract that takes ICaldeviaAnimate controls through AddAnimation and RemoveAnimation.
 */
namespace Taltezo.UI.Controls
{
	public interface ICaldeviaAnimator
	{
		void Animate();
		void AddAnimation(ICaldeviaAnimate control);
		void RemoveAnimation(ICaldeviaAnimate control);
	}
}
