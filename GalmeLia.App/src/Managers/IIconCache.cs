using System.Threading.Tasks;
using Avalonia.Media.Imaging;

namespace GalmeLia.App.Managers {

    // One cache for downloaded images, keyed by their address.
    public interface IIconCache {
        /// <summary>
        /// The image at that address, or null when there is none to show.
        /// </summary>
        Task<Bitmap> GetAsync(string url);
    }
}
