using UnityEngine;

#if !UNITY_ANDROID && !UNITY_IPHONE
public enum ADTYPE
{
	google,
	adwo,
	dianjin,
}

//Ad Type, match to Platform Ad Sdks, if add any sdks, need to add it here.
public enum EM_AD_TYPE
{
	none,
	google,
}

//All supported languages
public enum EM_AD_Language
{
	none,
	English,
	ChineseTW,
	ChineseSim,
	Japan,
	max
}

//Offer wall type, match to OfferWall Sdks, if add any sdks, need to add it here.
public enum EM_OFFERWALL_TYPE
{
	none,
	dianjin,
	metaps,
	umeng,
}
#endif
