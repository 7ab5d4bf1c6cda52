namespace GalmeLia.Crypto;

/// <summary>
/// Represents an Ethereum signature
/// </summary>
/// <param name="R">The R value of the signature</param>
/// <param name="S">The S value of the signature</param>
/// <param name="V">The V value of the signature</param>
public readonly record struct EthSignature(byte[] R, byte[] S, byte V);
