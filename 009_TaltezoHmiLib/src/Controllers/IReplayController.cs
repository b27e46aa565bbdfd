/*
 * Contract for a replay controller that only receives its replay view and model through write-only
 * properties.
 */
namespace Taltezo.HmiLib.Controllers
{
    using Taltezo.HmiLib.Models;
    using Taltezo.HmiLib.Views;

    public interface IReplayController
    {
        /// <summary>
        /// IReplayView
        /// </summary>
        IReplayView View { set; }

        /// <summary>
        /// IReplayModel
        /// </summary>
        IReplayModel Model { set; }
    }
}
