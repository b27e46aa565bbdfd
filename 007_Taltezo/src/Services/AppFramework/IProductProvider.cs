/*
 * Exposes a single read-only TaltezoProduct.
 */
using Taltezo.Services.Utils;

namespace Taltezo.Services.AppFramework
{
  public interface IProductProvider
  {
    TaltezoProduct Product { get; }    
  }
}
