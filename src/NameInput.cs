/*
 * Supplies the letter set, letter textures and name assembly for a five-box name entry. One
 * instance lives on the main camera and is reached through Instance, which attaches it on first
 * use. Awake loads two textures per character, a normal one and a _hit one, into a 2 x 37 table
 * whose column order matches ltrSet, so one index selects both the character and its image.
 * GetInputName turns five such indexes into a string.
 */
using UnityEngine;

public class NameInput : MonoBehaviour 
{
    /// <summary>
    /// Equals the length of ltrSet: one underscore, 26 letters and 10 digits.
    /// </summary>
    public const int MAX_LETTER_COUNT = 37;
    public const int MIN_LETTER_COUNT = 0;
    /// <summary>
    /// GetInputName reads exactly this many indexes from its argument.
    /// </summary>
    public const int INPUT_BOX_COUNT = 5;
	private static NameInput _instance;

    /// <summary>
    /// Index 0 is the blank underscore, 1 to 26 are A to Z and 27 to 36 are 0 to 9; the texture
    /// columns follow the same order.
    /// </summary>
    public static string[] ltrSet = { "_", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "0", "1", "2", "3" , "4" ,"5", "6", "7", "8", "9"};

    /// <summary>
    /// First index picks the variant, 0 for the normal image and 1 for the _hit image; the second
    /// is the ltrSet index.
    /// </summary>
    public Texture2D[,] m_letterTexture;

    public static NameInput Instance
    {
        get
        {
            // A destroyed Unity object tests as false here, so a destroyed instance is looked up
            // again.
            if (!_instance)
            {
                // Needs a camera tagged as main; a NameInput already on it is reused before a new
                // one is added.
                _instance = Camera.main.gameObject.GetComponent<NameInput>();
                if (!_instance)
                {
                    // On an active camera object AddComponent runs the new component's Awake, so
                    // the textures are loaded before Instance returns.
                    _instance = Camera.main.gameObject.AddComponent(typeof(NameInput)) as NameInput;
                }
            }
            return _instance;
        }
    }
    private void InitLetterTextures()
    {
        // Resources.Load returns null for a missing asset, which leaves a null entry in the table
        // rather than failing here.
        m_letterTexture = new Texture2D[2, MAX_LETTER_COUNT];
        #region NORMAL [0]
        // Row 0 holds the normal images, one per ltrSet entry in the same order.
        m_letterTexture[0, 0] = (Texture2D)Resources.Load("textures/LettersNums/underscore");
        m_letterTexture[0, 1] = (Texture2D)Resources.Load("textures/LettersNums/a");
        m_letterTexture[0, 2] = (Texture2D)Resources.Load("textures/LettersNums/b");
        m_letterTexture[0, 3] = (Texture2D)Resources.Load("textures/LettersNums/c");
        m_letterTexture[0, 4] = (Texture2D)Resources.Load("textures/LettersNums/d");
        m_letterTexture[0, 5] = (Texture2D)Resources.Load("textures/LettersNums/e");
        m_letterTexture[0, 6] = (Texture2D)Resources.Load("textures/LettersNums/f");
        m_letterTexture[0, 7] = (Texture2D)Resources.Load("textures/LettersNums/g");
        m_letterTexture[0, 8] = (Texture2D)Resources.Load("textures/LettersNums/h");
        m_letterTexture[0, 9] = (Texture2D)Resources.Load("textures/LettersNums/i");
        m_letterTexture[0, 10] = (Texture2D)Resources.Load("textures/LettersNums/j");
        m_letterTexture[0, 11] = (Texture2D)Resources.Load("textures/LettersNums/k");
        m_letterTexture[0, 12] = (Texture2D)Resources.Load("textures/LettersNums/l");
        m_letterTexture[0, 13] = (Texture2D)Resources.Load("textures/LettersNums/m");
        m_letterTexture[0, 14] = (Texture2D)Resources.Load("textures/LettersNums/n");
        m_letterTexture[0, 15] = (Texture2D)Resources.Load("textures/LettersNums/o");
        m_letterTexture[0, 16] = (Texture2D)Resources.Load("textures/LettersNums/p");
        m_letterTexture[0, 17] = (Texture2D)Resources.Load("textures/LettersNums/q");
        m_letterTexture[0, 18] = (Texture2D)Resources.Load("textures/LettersNums/r");
        m_letterTexture[0, 19] = (Texture2D)Resources.Load("textures/LettersNums/s");
        m_letterTexture[0, 20] = (Texture2D)Resources.Load("textures/LettersNums/t");
        m_letterTexture[0, 21] = (Texture2D)Resources.Load("textures/LettersNums/u");
        m_letterTexture[0, 22] = (Texture2D)Resources.Load("textures/LettersNums/v");
        m_letterTexture[0, 23] = (Texture2D)Resources.Load("textures/LettersNums/w");
        m_letterTexture[0, 24] = (Texture2D)Resources.Load("textures/LettersNums/x");
        m_letterTexture[0, 25] = (Texture2D)Resources.Load("textures/LettersNums/y");
        m_letterTexture[0, 26] = (Texture2D)Resources.Load("textures/LettersNums/z");
        m_letterTexture[0, 27] = (Texture2D)Resources.Load("textures/LettersNums/0");
        m_letterTexture[0, 28] = (Texture2D)Resources.Load("textures/LettersNums/1");
        m_letterTexture[0, 29] = (Texture2D)Resources.Load("textures/LettersNums/2");
        m_letterTexture[0, 30] = (Texture2D)Resources.Load("textures/LettersNums/3");
        m_letterTexture[0, 31] = (Texture2D)Resources.Load("textures/LettersNums/4");
        m_letterTexture[0, 32] = (Texture2D)Resources.Load("textures/LettersNums/5");
        m_letterTexture[0, 33] = (Texture2D)Resources.Load("textures/LettersNums/6");
        m_letterTexture[0, 34] = (Texture2D)Resources.Load("textures/LettersNums/7");
        m_letterTexture[0, 35] = (Texture2D)Resources.Load("textures/LettersNums/8");
        m_letterTexture[0, 36] = (Texture2D)Resources.Load("textures/LettersNums/9");
        #endregion
        #region HIT [1]
        // Row 1 holds the _hit images in the same order as row 0.
        m_letterTexture[1, 0] = (Texture2D)Resources.Load("textures/LettersNums/underscore_hit");
        m_letterTexture[1, 1] = (Texture2D)Resources.Load("textures/LettersNums/a_hit");
        m_letterTexture[1, 2] = (Texture2D)Resources.Load("textures/LettersNums/b_hit");
        m_letterTexture[1, 3] = (Texture2D)Resources.Load("textures/LettersNums/c_hit");
        m_letterTexture[1, 4] = (Texture2D)Resources.Load("textures/LettersNums/d_hit");
        m_letterTexture[1, 5] = (Texture2D)Resources.Load("textures/LettersNums/e_hit");
        m_letterTexture[1, 6] = (Texture2D)Resources.Load("textures/LettersNums/f_hit");
        m_letterTexture[1, 7] = (Texture2D)Resources.Load("textures/LettersNums/g_hit");
        m_letterTexture[1, 8] = (Texture2D)Resources.Load("textures/LettersNums/h_hit");
        m_letterTexture[1, 9] = (Texture2D)Resources.Load("textures/LettersNums/i_hit");
        m_letterTexture[1, 10] = (Texture2D)Resources.Load("textures/LettersNums/j_hit");
        m_letterTexture[1, 11] = (Texture2D)Resources.Load("textures/LettersNums/k_hit");
        m_letterTexture[1, 12] = (Texture2D)Resources.Load("textures/LettersNums/l_hit");
        m_letterTexture[1, 13] = (Texture2D)Resources.Load("textures/LettersNums/m_hit");
        m_letterTexture[1, 14] = (Texture2D)Resources.Load("textures/LettersNums/n_hit");
        m_letterTexture[1, 15] = (Texture2D)Resources.Load("textures/LettersNums/o_hit");
        m_letterTexture[1, 16] = (Texture2D)Resources.Load("textures/LettersNums/p_hit");
        m_letterTexture[1, 17] = (Texture2D)Resources.Load("textures/LettersNums/q_hit");
        m_letterTexture[1, 18] = (Texture2D)Resources.Load("textures/LettersNums/r_hit");
        m_letterTexture[1, 19] = (Texture2D)Resources.Load("textures/LettersNums/s_hit");
        m_letterTexture[1, 20] = (Texture2D)Resources.Load("textures/LettersNums/t_hit");
        m_letterTexture[1, 21] = (Texture2D)Resources.Load("textures/LettersNums/u_hit");
        m_letterTexture[1, 22] = (Texture2D)Resources.Load("textures/LettersNums/v_hit");
        m_letterTexture[1, 23] = (Texture2D)Resources.Load("textures/LettersNums/w_hit");
        m_letterTexture[1, 24] = (Texture2D)Resources.Load("textures/LettersNums/x_hit");
        m_letterTexture[1, 25] = (Texture2D)Resources.Load("textures/LettersNums/y_hit");
        m_letterTexture[1, 26] = (Texture2D)Resources.Load("textures/LettersNums/z_hit");
        m_letterTexture[1, 27] = (Texture2D)Resources.Load("textures/LettersNums/0_hit");
        m_letterTexture[1, 28] = (Texture2D)Resources.Load("textures/LettersNums/1_hit");
        m_letterTexture[1, 29] = (Texture2D)Resources.Load("textures/LettersNums/2_hit");
        m_letterTexture[1, 30] = (Texture2D)Resources.Load("textures/LettersNums/3_hit");
        m_letterTexture[1, 31] = (Texture2D)Resources.Load("textures/LettersNums/4_hit");
        m_letterTexture[1, 32] = (Texture2D)Resources.Load("textures/LettersNums/5_hit");
        m_letterTexture[1, 33] = (Texture2D)Resources.Load("textures/LettersNums/6_hit");
        m_letterTexture[1, 34] = (Texture2D)Resources.Load("textures/LettersNums/7_hit");
        m_letterTexture[1, 35] = (Texture2D)Resources.Load("textures/LettersNums/8_hit");
        m_letterTexture[1, 36] = (Texture2D)Resources.Load("textures/LettersNums/9_hit");
        #endregion
    }
    /// <summary>
    /// Plain array lookup: p_type must be 0 or 1 and p_letterNum 0 to 36, or an
    /// IndexOutOfRangeException is thrown; a missing asset comes back as null.
    /// </summary>
    public Texture2D GetLetterTexture(int p_type, int p_letterNum)
    {
        return m_letterTexture[p_type, p_letterNum];
    }

    /// <summary>
    /// Joins the characters at the first five indexes; the array needs at least INPUT_BOX_COUNT
    /// entries, each 0 to 36. For example {8, 9, 0, 0, 0} gives HI___.
    /// </summary>
    public string GetInputName(int [] p_inputLetters)
    {
        string _retVal = (ltrSet[p_inputLetters[0]]) + (ltrSet[p_inputLetters[1]]) + (ltrSet[p_inputLetters[2]]) + (ltrSet[p_inputLetters[3]]) + (ltrSet[p_inputLetters[4]]);
        // Only an all-blank entry becomes AAAAA; any other mix keeps its blanks, so A____ is
        // returned as it is.
        if (_retVal == "_____")
        {
            _retVal = "AAAAA";
        }
        return _retVal;
    }
    void Awake()
    {
        // Each component loads its full texture table once, when it wakes.
        InitLetterTextures();
    }
	// Update is called once per frame
	void Update () 
    {
	}
}
