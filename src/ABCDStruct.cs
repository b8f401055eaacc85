/*
 * Groups four unsigned 32-bit integers, A through D, into one value type.
 */
using UnityEngine;

struct ABCDStruct {
	public uint A;
	public uint B;
	public uint C;
	public uint D;
}
