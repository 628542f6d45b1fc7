// Stand-in for the SmartIAP billing plug-in: every purchase comes back unpaid, OnPurchaseFailed(string sku, string error), unless a test called SucceedNextPurchase(): then OnPurchaseCompleted(string sku); on the next frame.
public class SmartIAP
{
	static SmartIAP instance;
	public static SmartIAP Instance()
	{
		if (instance == null)
			instance = new SmartIAP();
		return instance;
	}

	public static void Reset()
	{
		instance = null;
	}

	bool succeedNext;

	// Only a test's own call may make a purchase paid: the next Purchase succeeds, once.
	public void SucceedNextPurchase()
	{
		succeedNext = true;
	}

	public void Purchase(string sku)
	{
		if (succeedNext)
		{
			succeedNext = false;
			NativePluginAgent.Send("OnPurchaseCompleted", sku);
		}
		else
			NativePluginAgent.Send("OnPurchaseFailed", sku, "not paid");
	}
}
