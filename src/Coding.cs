/*
 * Packs strings of plant levels '0' to '3' into a short base64-style code and back. Encode joins
 * all strings and turns each pair of levels into one value v1 + 8*v2 in 0..63. Convert maps that
 * value to A-Z, a-z, 0-9, '-' or '_', and ReConvert inverts it. Decode splits each symbol back
 * into two levels and deals them into numberOfWorlds strings.
 */
using UnityEngine;

public static class Coding {

	public const int numberOfWorlds = 10;
	public const int plantsPerWorld = 4;
	public const char plantLevel0 = '0';
	public const char plantLevel1 = '1';
	public const char plantLevel2 = '2';
	public const char plantLevel3 = '3';
	
	public static int TypeToInt(char vl){
		// Random.Range with ints excludes the maximum, so skin is 0 or 4. Either value decodes to
		// the same level because IntToType subtracts 4 from values 4 to 7. Unknown chars become
		// level '0'.
		int skin = 4*Random.Range(0,plantsPerWorld/2);
		switch (vl){
			case plantLevel0:	return 0+skin;
			case plantLevel1:	return 1+skin;
			case plantLevel2:	return 2+skin;
			case plantLevel3:	return 3+skin;
			default: return skin;
		}
	}
	
	public static char IntToType(int vl){
		int skin = (vl<plantsPerWorld?vl:vl-plantsPerWorld);
		switch (skin){
			case 0:	return plantLevel0;
			case 1: return	plantLevel1;
			case 2:	return	plantLevel2;
			case 3:	return	plantLevel3;
			default: return plantLevel0;
		}
	}
	
	public static bool IsValid(char v){
		if (v == '-')
			return true;
		if (v == '_')
			return true;
		int i = (int)v;
		if (i >= 48 && i <= 57)
			return true;
		if (i >= 65 && i <= 90)
			return true;
		if (i >= 97 && i <= 122)
			return true;
		return false;
	}
	
	public static bool IsCodeOK(string code){
		if (code.Length <= 1)
			return false;
		int checksum = 0;
		try {
			// The first char must parse as a single digit, and since values up to 3 are rejected,
			// only 4 to 9 pass.
			checksum = 	int.Parse(""+code[0]);
		} catch (System.FormatException) {
			return false;
		} catch (System.OverflowException) {
			return false;
		}
		if (checksum <= 3 || checksum > numberOfWorlds)
			return false;
		// For example, a 15-char code starting with 5 gives 2*14/5 = 5, which lies inside 4..10.
		int planety = (2*(code.Length-1))/checksum;
		if (planety <= 3 || planety > numberOfWorlds)
			return false;
		for (int i = 1; i < code.Length; i++){
			if (!IsValid(code[i])){
				return false;
			}
		}
		return true;
	}
	
	public static string[] Decode(string code){
		int numb = numberOfWorlds;
		// Each world gets 2*length/10 levels, using integer division; a 25-char code yields five
		// levels per world.
		int size = 2*code.Length/numb;		
		string[] retVal = new string[numb];
		int current = 0;
		int inrows = 0;
		for (int i = 0; i < code.Length; i++){
			int a = ReConvert(code[i]);
			retVal[current] += IntToType(a%(2*plantsPerWorld));
			inrows++;
			if (inrows >= size){
				inrows = 0;
				current++;
				if (current >= numb)
					break;
			}
			retVal[current] += IntToType(a/(2*plantsPerWorld));
			inrows++;
			if (inrows >= size){
				inrows = 0;
				current++;
				if (current >= numb)
					break;
			}
		}
		return retVal;
	}
	
	public static string Encode(string[] map){
		string allMap = string.Empty;
		string retVal = string.Empty;
		foreach(string p in map){
			allMap += p;
		}
		int rest = allMap.Length%2;
		// With an odd total, the last level is paired with 0, so a lone '3' with skin 0 becomes
		// value 3, which is 'D'.
		for (int i = 0; i < allMap.Length/2+rest; i++){
			if (2*i+1< allMap.Length)
				retVal += Convert(TypeToInt(allMap[2*i]),TypeToInt(allMap[2*i+1]));
			else retVal += Convert(TypeToInt(allMap[2*i]),0);
		}
		return retVal;
	}
	
	public static string Convert(int v1, int v2){
		int inp= v1+2*plantsPerWorld*v2;
		int base64 = inp;
		if (inp < 0 || inp > 63){
			return string.Empty;
		}
		if (inp == 62)
			return "-";
		if (inp == 63)
			return "_";
		if (inp >=0 && inp < 26)
				base64 += 65;
		else if (inp >=26 && inp < 52)
				base64 += 71;
		else if (inp >=52 && inp < 62)
				base64 -= 4;	
		return ((char)base64).ToString();
	}
	
	public static int ReConvert(char v){
		if (v == '-')
			return 62;
		if (v == '_')
			return 63;
		int i = (int)v;
		if (i >= 48 && i <= 57)
			i -= -4;
		else if (i >=65 && i <= 90)
			i -= 65;
		else if (i >= 97 && i <= 122)
			i -= 71;
		return i;
	}
}
