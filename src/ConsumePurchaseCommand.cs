/*
 * Sends a store purchase receipt with its store type, currency, local price and locale to the game
 * service, and passes the response to the caller's callback. The fields are fixed in the
 * constructor and copied into the request by PopulateRequest, and HandleResponse only forwards.
 */
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.model;
using com.torvinex.rpc;
using System;

public class ConsumePurchaseCommand : AbstractGameServiceRpc<ConsumePurchaseReq, ConsumePurchaseResp>
{
	StoreType storeType;
	string currencyCode;
	string localPrice;
	string storeLocale;
	string receiptJson;
	string sessionId;
	long sessionStartTime;
	string appVersion;
	string appId;
	Action<ConsumePurchaseResp> onReponse;

	public ConsumePurchaseCommand(StoreType storeType, string currencyCode, string localPrice, string storeLocale, string receiptJson, Action<ConsumePurchaseResp> onResponse)
	{
		this.storeType = storeType;
		this.currencyCode = currencyCode;
		this.localPrice = localPrice;
		this.storeLocale = storeLocale;
		this.receiptJson = receiptJson;
		this.onReponse = onResponse;
	}

	public override RpcType RpcEnumType { get { return RpcType.ConsumePurchase; } }

	protected override void PopulateRequest(ConsumePurchaseReq request)
	{
		request.storeType = storeType;
		request.currencyCode = currencyCode;
		request.localPrice = localPrice;
		request.receiptJson = receiptJson;
		request.storeLocale = storeLocale;
	}

	protected override void HandleResponse(ConsumePurchaseResp response)
	{
		// Invoked with no null check, so the constructor needs a non-null callback.
		onReponse(response);
	}
}
