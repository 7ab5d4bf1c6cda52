using GalmeLia.Stock;

namespace GalmeLia.App.Managers
{
    /// <summary>
    /// Prepares a freshly built IStock before its session is used.
    /// </summary>
    public interface IStockSetup
    {
        /// <summary>
        /// Applies the options a stock needs before its session starts.
        /// </summary>
        void Apply(IStock stock);
    }
}
