/// <summary>
/// Holds the coin price constants and the balance operations. AddCoin loads the balance, adds val
/// and saves the result, and also adds positive amounts to the lifetime total. IsShortCoin is true
/// when val exceeds the loaded balance.
/// </summary>
public static class CoinManager {

	public const int OkawariPrice = 1000;

	public const int MaxCoinValue = 999999;

	public static int LoadCoin() {

		return 0;
	}

	public static void SaveCoin(int val) {

	}

	public static void AddCoin(int val) {

		int curCoin = LoadCoin();
		curCoin += val;

		SaveCoin(curCoin);

		//累計獲得コインを加算.
		if(0 < val) {
			AddTotalGetCoin(val);
		}
	}
		
	public static bool IsShortCoin(int val) {

		int haveCoin = LoadCoin();

		return val > haveCoin;
	}

	public static int LoadTotalGetCoin() {

		return 0;
	}

	public static void SaveTotalGetCoin(int val) {

	}

	public static void AddTotalGetCoin(int val) {

		int curTotalGetCoin = LoadTotalGetCoin();
		curTotalGetCoin += val;

		SaveTotalGetCoin(curTotalGetCoin);
	}
}
