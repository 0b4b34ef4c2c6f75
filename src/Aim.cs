using UnityEngine;

//Luva do player que mira a QAA
public class Aim
{
	public Aim()
	{
		InputPressed = false;
		Position = Vector3.zero;
	}
	
	public bool InputPressed{get;set;}
	public Vector3 Position{get;set;}
}
