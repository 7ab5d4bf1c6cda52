/*
 * Checks for, downloads and installs updates. A platform reports whether it is supported, its slug
 * and its file extension, and it verifies and installs packages.
 */
namespace GalmeLia.App.Updates;

public interface IUpdateService
{
	Task<UpdateInfo?> CheckAsync(CancellationToken ct);
	Task<string> DownloadAsync(UpdateInfo info, IProgress<double> progress, CancellationToken ct);
	void Install(string installerPath);
}

public interface IUpdatePlatform
{
	bool IsSupported { get; }
	string Slug { get; }
	string Extension { get; }
	void Verify(string packagePath);
	void Install(string packagePath);
}
