public class ChoixPlayer
{
	//Variables pour le choix du joueur 1 ou 2
	//Un seul bouton affiche, le bouton du dessus
	//Quand un HUD est cree, on regarde l'etat du bool et on affihce le bouton en consequence
	public static bool CHOOSE_LEVEL_MULTI = false;

	//Le niveau du prochain niveau
	public static bool LEVEL_2_UNLOCKED_PC = false;

	//Le niveau du prochain niveau
	public static bool LEVEL_3_UNLOCKED_PC = false;

	public static bool DORNEZA_WANT_BUY_LVL_2 = false;
	public static bool DORNEZA_WANT_BUY_LVL_3 = false;

	//Si on est pas le joueur 1 on deplace les boutons
	public static bool MOVE_LEVEL = false;

	//Constante pour inverser le deplacement des boutons
	public static bool ToLeft;

	//Constante pour savoir le bouton a deplace
	public static int ID_DEPLACE;

	//Constante pour savoir le niveau courant pour le deplacement du carre de niveau en cours
	public static int ID_CURRENT;

	//Constante pour les id des perso
	public static int PLAYER_1 = 1;
	public static int PLAYER_2 = 2;
	public static int PLAYER_1_MULTI = 1;
	public static int PLAYER_2_MULTI = 2;
	/// <summary>
	/// Stays -1 until a choose-level message sets it to 0 for player 1 or 1 for player 2.
	/// </summary>
	public static int ID_CHOOSE_LEVEL_MULTI = -1;
	/// <summary>
	/// Both are overwritten by the last two digits of a levelEnded message.
	/// </summary>
	public static int PLAYER_LAST_IN_LIFE = 1;
	public static int PERSO_LAST_IN_LIFE = 1;

	//Identifiant pour les personnages
	public static int JUKY_1 = 1;
	/// <summary>
	/// Juky ids are odd (1, 3, 5) and Jukette ids are even (2, 4, 6).
	/// </summary>
	public static int JUKETTE_1 = 2;
	public static int JUKY_2 = 3;
	public static int JUKETTE_2 = 4;
	public static int JUKY_3 = 5;
	public static int JUKETTE_3 = 6;

	//methodes pour savoir si c'est un type de perso
	public static bool IS_JUKY(int id)
	{
		return id == ChoixPlayer.JUKY_1 || id == ChoixPlayer.JUKY_2 || id == ChoixPlayer.JUKY_3;
	}

	public static bool IS_JUKETTE(int id)
	{
		return id == ChoixPlayer.JUKETTE_1 || id == ChoixPlayer.JUKETTE_2 || id == ChoixPlayer.JUKETTE_3;
	}

	/// <summary>
	/// Matches the menu title exactly and case-sensitively. The Laika titles map to the Jukette
	/// ids. Any other title, or null, returns -1.
	/// </summary>
	public static int titlePersoToID(string title) {
		int id = -1;
		switch (title)
		{
			// Menu selection perso solo
			case "Juky":
				id = ChoixPlayer.JUKY_1;
				break;
			case "Laika":
				id = ChoixPlayer.JUKETTE_1;
				break;
			case "Juky 2":
				id = ChoixPlayer.JUKY_2;
				break;
			case "Laika 2":
				id = ChoixPlayer.JUKETTE_2;
				break;
			case "Juky 3":
				id = ChoixPlayer.JUKY_3;
				break;
			case "Laika 3":
				id = ChoixPlayer.JUKETTE_3;
				break;
		}
		return id;
	}

}
