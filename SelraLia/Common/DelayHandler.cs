/*
 * Runs an action once after a delay without blocking the caller.
 */
namespace SelraLia.Common
{
	using System;
	using System.Threading.Tasks;

	public static class DelayHandler
	{
	    /// <summary>
	    /// Returns at the first await, so callers get no task to await.
	    /// </summary>
	    public static async void Do(Action action, int delayInMiliseconds)
		{
			await Task.Delay(delayInMiliseconds);
			action();
		}
	}
}
