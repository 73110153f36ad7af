using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.Data.SqlClient;
using APIGest;

using AvForm;
using RepCommon;
using Fonctions;
using VBRtoCS;
using VBRtoCS.LikeStatementNamespace;
using VBRtoCS.StringsHelper;
using VBRtoCS.DebugHelper;
using RepGestionSQL;
using PiedBase_Ventes;

namespace Ventes
{
	public partial class ListeVentesNF525 : VForm
	{
		private class _Ligne
		{
			public string No_LigVte = "";
			public List<_Reg> Regs = new List<_Reg>();
		}

		private class _Reg
		{
			public string Type = "";
			public decimal Rg = 0m;
		}

	}
}
