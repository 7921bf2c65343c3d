/*
 * Holds a product id; GameView sets it just before starting a billing purchase.
 */
namespace CelebGame.Core.Services
{
    public interface IInAppPurchase
    {
        string ProductId { get; set; }
    }
}
