/*
 * Profile gender values: unknown 0, male 1, female 2.
 */
using UnityEngine;

public enum GoogleGender {
	Unknown = 0, 
	Male =  1,  
	Female = 2, 
}
