/*
 * Describes one face animation: 1-based sprite-sheet cells pos_inicial to pos_final, played at
 * cara_por_segundo cells per second.
 */
using UnityEngine;

public class POJOcara {
	/*
	1 - 64 caras
	1 - 40   na
	41 - 45 neutral
	46 - 64   happy
	*/

	public int pos_inicial;
	public int pos_final;
	public float cara_por_segundo;

	public POJOcara(float _cara_por_segundo,int _pos_inicial,int _pos_final)
	{
		cara_por_segundo = _cara_por_segundo;
		pos_final = _pos_final;
		pos_inicial = _pos_inicial;
	}
}
