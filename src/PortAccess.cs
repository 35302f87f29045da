/*
 * Writes and reads I/O port values through one of two native libraries, trying the 32-bit one
 * first on the first call and then using only whichever worked. If neither works, later output
 * does nothing and input returns 0.
 */
using System;
using System.Runtime.InteropServices;

public class PortAccess
{
	[DllImport( "inpout32.dll", EntryPoint = "Out32" )]
	private static extern void Output32( int adress, int value );

	[DllImport( "inpout32.dll", EntryPoint = "Inp32" )]
	private static extern int Input32( int adress );

	[DllImport( "inpoutx64.dll", EntryPoint = "Out32" )]
	private static extern void Output64( Int64 adress, Int64 value );

	[DllImport( "inpoutx64.dll", EntryPoint = "Inp32" )]
	private static extern int Input64( Int64 adress );

	private static bool is32Ver = false;
	private static bool is64Ver = false;
	private static bool isUnknownVer = true;
	public static bool LPTPortsOK = false;

	public static void Output( int adress, int value )
	{
		if ( isUnknownVer ) {
			try {
				Output32( adress, value );
				is32Ver = true;
			}
			catch {}

			if ( !is32Ver ) {
				try {
					Output64( adress, value );
					is64Ver = true;
				} catch {}
			}
			// Detection ends after this first attempt even if both writes failed.
			isUnknownVer = false;
		}
		else {
			if ( is32Ver ) {
				Output32( adress, value );
			}
			else if ( is64Ver ) {
				Output64( adress, value );
			}
		}
	}
	public static int Input( int adress )
	{
		if ( isUnknownVer ) {
			try {

				try {
					// Set before the call so it stays true when the read returns; the catch clears
					// it on failure.
					is32Ver = true;
					return Input32( adress );
				} catch {
					is32Ver = false;
				}

				if ( !is32Ver ) {
					try {
						is64Ver = true;
						return Input64( adress );
					}
					catch {
						is64Ver = false;
					}
				}
				return 0;
			}
			finally {
				// Runs on every exit, including the early returns, so detection happens once.
				isUnknownVer = false;
			}
		}
		else {
			if ( is32Ver ) {
				return Input32( adress );
			}
			else if ( is64Ver ) {
				return Input64( adress );
			}
			else {
				return 0;
			}
		}
	}
}
