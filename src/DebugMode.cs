/*
 * Lazily created singleton: the first read of instance builds the object and calls init.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class DebugMode {

	static DebugMode s_instance = null;
	public static DebugMode instance { 
		get { 
			if(s_instance==null){
				s_instance = new DebugMode();							
				s_instance.init();
			}
			return s_instance;
		} 
	} 
	void init(){} 

	Text txt;

 
	public void Log(string s) { 
	} 
}
