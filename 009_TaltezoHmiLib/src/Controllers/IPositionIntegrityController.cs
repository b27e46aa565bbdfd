/*
 * Contract for a position-integrity controller with a write-only view and model, adjustable MaxEpe
 * and EpeResolution, plus Clear and HeartBeat.
 */
using Taltezo.HmiLib.Models;
using Taltezo.HmiLib.Views;

namespace Taltezo.HmiLib.Controllers
{
    public interface IPositionIntegrityController
    {
        IPositionIntegrityView View { set; }
        IPositionIntegrityModel Model { set; }
        double MaxEpe { get; set; }
        int EpeResolution { get; set; }
        void Clear();
        void HeartBeat();
    }
}
