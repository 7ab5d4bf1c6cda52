using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Avalonia.Media.Imaging;
using NLog;

namespace GalmeLia.App.Managers
{
	/// <summary>Downloads each remote image once and keeps a copy on disk.</summary>
	public sealed class IconCache : IIconCache
	{
		private const Int32 MaxPixels = 64;

		private readonly HttpClient _http;
		private readonly ILogger _logger;
		private readonly String _dir;
		private readonly ConcurrentDictionary<String, Task<Bitmap>> _cache = new();

		public IconCache(ILogger logger)
		{
			_logger = logger;
			_http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
			_dir = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
				"GalmeLia.App", "icons");
		}

		public Task<Bitmap> GetAsync(String url)
		{
			if (url == null || url.Length == 0 || !Uri.IsWellFormedUriString(url, UriKind.Absolute))
				return Task.FromResult<Bitmap>(null);

			// The task, not the bitmap, is cached, so concurrent callers share one load; a failed
			// load stays cached as null for this URL.
			return _cache.GetOrAdd(url, LoadAsync);
		}

		private async Task<Bitmap> LoadAsync(String url)
		{
			var file = Path.Combine(_dir, FileName(url));
			try
			{
				if (File.Exists(file))
				{
					var cached = await File.ReadAllBytesAsync(file);

					return Decode(cached);
				}
			}
			catch (Exception ex)
			{
				// A bad cached file falls through to a fresh download.
				_logger.Debug(ex, "Failed to read cached icon {0}", file);
			}

			Byte[] bytes;
			try
			{
				bytes = await _http.GetByteArrayAsync(url);
			}
			catch (Exception ex)
			{
				_logger.Debug(ex, "Failed to load icon {0}", url);

				return null;
			}

			Save(file, bytes);

			return Decode(bytes);
		}

		private Bitmap Decode(Byte[] bytes)
		{
			try
			{
				using var stream = new MemoryStream(bytes);

				// Icons are decoded at 64 pixels wide to keep memory small.
				return Bitmap.DecodeToWidth(stream, MaxPixels, BitmapInterpolationMode.HighQuality);
			}
			catch (Exception ex)
			{
				_logger.Debug(ex, "Failed to decode icon");

				return null;
			}
		}

		private void Save(String file, Byte[] bytes)
		{
			try
			{
				Directory.CreateDirectory(_dir);

				// Write to the side then rename, so a crash mid write cannot leave
				// a broken icon on disk.
				var temp = file + ".part";

				File.WriteAllBytes(temp, bytes);
				File.Move(temp, file, overwrite: true);
			}
			catch (Exception ex)
			{
				_logger.Debug(ex, "Failed to cache icon {0}", file);
			}
		}

		/// <remarks>Use the URL own file name, after a short hash of the URL, when it is safe to.</remarks>
		private static String FileName(String url)
		{
			// Only the path segment counts, so query strings and hosts never reach the file name.
			var name = Path.GetFileName(new Uri(url).AbsolutePath);
			var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(url)));

			// Names limited to 64 plain ASCII characters cannot hold separators or "..", so they
			// stay inside the icons folder.
			if (name.Length > 0 && name.Length <= 64 && IsPlain(name))
				return hash[..32] + "_" + name;

			// Unsafe names fall back to 32 hex characters of the URL hash, keeping the original
			// extension.
			return hash[..32] + Path.GetExtension(name);
		}

		private static Boolean IsPlain(String name)
		{
			foreach (var letter in name)
			{
				if (!Char.IsAsciiLetterOrDigit(letter) && letter != '.' && letter != '-' && letter != '_')
					return false;
			}

			return true;
		}
	}
}
