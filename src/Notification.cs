using UnityEngine;

/*
 * Notification. Inform messages with a type and a user info.
 * Users: your job is just redefine a Type enum value for every notification that you need.
 */
public class Notification
{
	public NotificationType type;
	/// <summary>
	/// Stays null when the one-argument constructor is used.
	/// </summary>
	public object userInfo;
	
	public Notification(NotificationType type)
	{
		this.type = type;	
	}
	
	public Notification(NotificationType type, object userInfo)
	{
		this.type = type;
		this.userInfo = userInfo;
	}
	
	/// <summary>
	/// Reads and writes the same value as the public type field.
	/// </summary>
	public NotificationType Type
	{
		get
		{
			return this.type;
		}
		set
		{
			type = value;
		}
	}	
}

/**********************************************************************************************
 * Special notifications that contains info types. Users: you do not touch this. So far.
 ***********************************************************************************************/
public class BoolNotification : Notification 
{
	public bool varBool;

	/// <summary>
	/// Receivers cast with 'as', so posting a type with a different subclass than they expect gives
	/// them null.
	/// </summary>
	public BoolNotification(NotificationType type, bool varBool) : base(type)
	{
		this.varBool = varBool;
	}
}

/// <summary>
/// Each typed subclass carries one payload beside the type; base userInfo stays null in all of
/// them.
/// </summary>
public class IntNotification : Notification 
{
	public int varInt;

	public IntNotification(NotificationType type, int varInt) : base(type)
	{
		this.varInt = varInt;
	}
}

public class FloatNotification : Notification 
{
	public float varFloat;

	public FloatNotification(NotificationType type, float varFloat) : base(type)
	{
		this.varFloat = varFloat;
	}
}
public class Vector3Notification : Notification 
{
	public Vector3 varVector3;
	
	public Vector3Notification(NotificationType type, Vector3 varVector3) : base(type)
	{
		this.varVector3 = varVector3;
	}
}

public class BulletNotification : Notification 
{
	public string sourceOfFire;
	public float speed;
	public float damage;
	public Vector3 firstPoint;
	public Vector3 secondPoint;
	
	/// <summary>
	/// All bullet data travels in one message, stored exactly as passed.
	/// </summary>
	public BulletNotification(NotificationType type, string sourceOfFire, float speed, float damage, Vector3 firstPoint, Vector3 secondPoint) : base(type)
	{
		this.sourceOfFire = sourceOfFire;
		this.speed = speed;
		this.damage = damage;
		this.firstPoint = firstPoint;
		this.secondPoint = secondPoint;
	}
}
