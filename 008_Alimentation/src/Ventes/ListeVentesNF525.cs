/*
 * Declares two private holders in the ListeVentesNF525 form: a _Ligne keyed by No_LigVte holds
 * _Reg entries, each a Type string with a decimal Rg.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.Data.SqlClient;

using AvForm;
using RepCommon;
using RepGestionSQL;

namespace Ventes
{
	public partial class ListeVentesNF525 : VForm
	{
		private class _Ligne
		{
			public string No_LigVte = "";
			/// <summary>
			/// Starts empty, never null.
			/// </summary>
			public List<_Reg> Regs = new List<_Reg>();
		}

		private class _Reg
		{
			public string Type = "";
			public decimal Rg = 0m;
		}

	}
}
