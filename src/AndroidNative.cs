	#if UNITY_ANDROID
	using LormeVel.FLE;
	#endif

public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE = 0, 
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
}


public enum AN_PlusBtnSize {
	SIZE_SMALL = 0, 
	SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
	SIZE_STANDARD = 3
}


public enum AdroidActivityResultCodes {
	 RESULT_OK = 	  -1 ,
     RESULT_CANCELED =  0,
     RESULT_FIRST_USER = 1
}
