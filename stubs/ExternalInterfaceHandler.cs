// Stand-in for the native ads / in-app purchase / analytics / rating / social plug-in (not the real plug-in).
// It logs each request. A purchase always answers "false" (unpaid); only a test's own call to
// AnswerPurchasesForTest can make it answer "true".
using UnityEngine;

public delegate void ExternalRequestCallback(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus);

public class ExternalInterfaceHandler
{
	static ExternalInterfaceHandler sInstance;
	string mPurchaseAnswer = "false";

	public static ExternalInterfaceHandler Instance
	{
		get
		{
			if (sInstance == null)
				sInstance = new ExternalInterfaceHandler();
			return sInstance;
		}
	}

	public void AnswerPurchasesForTest(bool paid) { mPurchaseAnswer = paid ? "true" : "false"; }

	public void SendRequest(eEXTERNAL_REQ_TYPE reqType, string requestedId, ExternalRequestCallback callback = null)
	{
		Host.Output("request: " + reqType + (string.IsNullOrEmpty(requestedId) ? "" : " " + requestedId));
		if (callback != null && (reqType == eEXTERNAL_REQ_TYPE.InAppConsumable || reqType == eEXTERNAL_REQ_TYPE.InAppNonConsumable))
			callback(reqType, requestedId, mPurchaseAnswer);
	}
}
