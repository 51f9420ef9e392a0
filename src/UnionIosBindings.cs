/*
 * Enums for in-app purchase transaction error codes and purchase states.
 */
using UnityEngine;






public enum IOSTransactionErrorCode{
	/// <summary>
	/// Codes are numbered explicitly from 0 to 5.
	/// </summary>
	SKErrorUnknown = 0,
	SKErrorClientInvalid = 1,
	SKErrorPaymentCancelled = 2,
	SKErrorPaymentInvalid = 3,
	SKErrorPaymentNotAllowed = 4,
	SKErrorStoreProductNotAvailable = 5
};

	
public enum InAppPurchaseState {
	Purchased,
	Failed,
	Deferred,
	Restored
}
