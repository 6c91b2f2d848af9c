/*
 * Declares an empty class whose only member is a constructor with no body.
 */
using UnityEngine;

public class EnemySetting
{
	public EnemySetting ()
	{
	}
}
