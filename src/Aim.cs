using UnityEngine;

//Luva do player que mira a QAA
public class Aim
{
	public Aim()
	{
		InputPressed = false;
		Position = new Vector3(0,0,0);
	}
	
	public bool InputPressed{get;set;}
	public Vector3 Position{get;set;}
}
