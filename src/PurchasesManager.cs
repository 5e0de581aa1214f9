/*
 * A single static catalogue maps product ids to packs. AppEventHandler.OnPurchaseAnswer looks up a
 * paid id with GetPackWithId and adds each of the pack's amounts to the saved coins, bills and
 * power-up stocks.
 */
using System.Linq;

namespace Purchases {

	/// <summary>
	/// The store's catalogue: what each product id gives when it is paid.
	/// </summary>
	public class PurchasesManager {

		public static readonly PurchasesManager Instance = new PurchasesManager();

		const string prefix = "com.example.mini.planes.2112.";

		/// <summary>
		/// Constructor order is bucks, coins, impulses, shields, multipliers. Bucks go to the saved
		/// bills. Example: bills2 adds 25 bills.
		/// </summary>
		public Pack[] BuckPacks = {
			new Pack(prefix + "bills1", 10, 0, 0, 0, 0),
			new Pack(prefix + "bills2", 25, 0, 0, 0, 0),
			new Pack(prefix + "bills3", 70, 0, 0, 0, 0),
			new Pack(prefix + "bills4", 150, 0, 0, 0, 0),
		};

		public Pack[] CoinPacks = {
			new Pack(prefix + "coins1", 0, 1000, 0, 0, 0),
			new Pack(prefix + "coins2", 0, 3000, 0, 0, 0),
			new Pack(prefix + "coins3", 0, 8000, 0, 0, 0),
		};

		/// <summary>
		/// AppEventHandler marks the starter pack as bought for any paid id containing
		/// "starterpack", so both of the first two packs set it.
		/// </summary>
		Pack[] otherPacks = {
			new Pack(prefix + "starterpack", 20, 2000, 3, 3, 3),
			new Pack(prefix + "starterpackoffer", 20, 2000, 3, 3, 3),
			new Pack(prefix + "boostpack", 10, 1000, 5, 5, 5),
		};

		/// <summary>The pack sold under id, or null where the id is no pack.</summary>
		public Pack GetPackWithId (string id) {
			// Searches bucks, then coins, then the other packs, and takes the first match. An
			// unknown id gives null, and OnPurchaseAnswer then credits nothing.
			return BuckPacks.Concat(CoinPacks).Concat(otherPacks).FirstOrDefault(p => p.Id == id);
		}
	}

	public class Pack {
		public string Id;
		public int BucksAmount, CoinsAmount, ImpulsesAmount, ShieldsAmount, MultipliersAmount;

		public Pack (string id, int bucks, int coins, int impulses, int shields, int multipliers) {
			Id = id;
			BucksAmount = bucks;
			CoinsAmount = coins;
			ImpulsesAmount = impulses;
			ShieldsAmount = shields;
			MultipliersAmount = multipliers;
		}
	}
}
