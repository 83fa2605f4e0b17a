/*
 * Builds four 9×9 integer grids once, when the class is first used, and keeps them in a shared
 * static list. In each grid a few cells hold 1, and all of them lie below the main diagonal. Every
 * grid has the same sequence 0,1,2,6,5,4,3,7,8 along the cells [k,k].
 */
using System.Collections.Generic;
using UnityEngine;

public static class TemplateContainer
{
	/// <summary>
	/// Public and mutable; the static constructor adds exactly four entries, in order, at indices 0
	/// to 3.
	/// </summary>
	public static List<int[,]> templates;

    static TemplateContainer()
	{
		templates = new List<int[,]>();
		// Cells left unset stay 0, since a new int array is zero-filled.
		int[,] tmp = new int[9, 9];
		tmp[3, 0] = 1;
		tmp[2, 1] =  1;
		tmp[3, 1] =  1;
		tmp[4, 3] =  1;
		tmp[6, 3] =  1;
		tmp[5, 4] =  1;
		tmp[6, 4] =  1;
		tmp[7, 4] =  1;
		tmp[8, 4] =  1;
        //центр
        tmp[0, 0] = 0;
		tmp[1, 1] = 1;
		tmp[2, 2] = 2;
		tmp[3, 3] = 6;
		tmp[4, 4] = 5;
		tmp[5, 5] = 4;
		tmp[6, 6] = 3;
		tmp[7, 7] = 7;
		tmp[8, 8] = 8;
		
		templates.Add (tmp);
		// Each template gets a new array, so the list entries never share storage.
		tmp = new int[9, 9];
		tmp [4, 0] = 1;
		tmp [3, 1] = 1;
		tmp [5, 1] = 1;
		tmp [4, 2] = 1;
		tmp [7, 3] = 1;
		tmp [6, 4] = 1;
		tmp [8, 4] = 1;
		tmp [7, 5] = 1;
        //центр
        tmp[0, 0] = 0;
		tmp[1, 1] = 1;
		tmp[2, 2] = 2;
		tmp[3, 3] = 6;
		tmp[4, 4] = 5;
		tmp[5, 5] = 4;
		tmp[6, 6] = 3;
		tmp[7, 7] = 7;
		tmp[8, 8] = 8;
		templates.Add (tmp);

		tmp = new int[9, 9];
		tmp [1, 0] = 1;
		tmp [3, 0] = 1;
		tmp [4, 1] = 1;
		tmp [4, 2] = 1;
		tmp [4, 3] = 1;
		tmp [5, 4] = 1;
		tmp [6, 4] = 1;
		tmp [7, 4] = 1;
		tmp [8, 5] = 1;
		tmp [8, 7] = 1;

        //центр
        tmp[0, 0] = 0;
		tmp[1, 1] = 1;
		tmp[2, 2] = 2;
		tmp[3, 3] = 6;
		tmp[4, 4] = 5;
		tmp[5, 5] = 4;
		tmp[6, 6] = 3;
		tmp[7, 7] = 7;
		tmp[8, 8] = 8;
		templates.Add (tmp);

        tmp = new int[9, 9];
		tmp [1, 0] = 1;
		tmp [3, 0] = 1;
		tmp [3, 1] = 1;
		tmp [4, 1] = 1;
		tmp [4, 2] = 1;
		tmp [5, 2] = 1;
		tmp [5, 4] = 1;
		tmp [7, 4] = 1;
		tmp [7, 6] = 1;
		tmp [8, 7] = 1;

        //центр
        tmp[0, 0] = 0;
		tmp[1, 1] = 1;
		tmp[2, 2] = 2;
		tmp[3, 3] = 6;
		tmp[4, 4] = 5;
		tmp[5, 5] = 4;
		tmp[6, 6] = 3;
		tmp[7, 7] = 7;
		tmp[8, 8] = 8;
		templates.Add (tmp);
	}
}
