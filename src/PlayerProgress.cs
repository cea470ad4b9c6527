/*
 * Stores unlocked path dots between sessions through PlayerPrefs. Each of the 32 buttons is paired
 * with the key of the same number: _PD05 reads and writes "_pd05". On Start, loadData makes a
 * button interactable when its stored value is non-zero. SaveData writes each button's current
 * interactable state back as 1 or 0, so whatever enabled a button must call SaveData for the
 * change to outlast the session. To add a dot you need a new field and matching lines in both
 * methods, with identical key spelling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerProgress : MonoBehaviour
{
    //dots
    public Button _PD01; 
    public Button _PD02;
    public Button _PD03;
    public Button _PD04;
    public Button _PD05;
    public Button _PD06;
    public Button _PD07;
    public Button _PD08;
    public Button _PD09;
    public Button _PD10;
    public Button _PD11;
    public Button _PD12; 
    public Button _PD13;
    public Button _PD14;
    public Button _PD15;
    public Button _PD16;
    public Button _PD17;
    public Button _PD18;
    public Button _PD19;
    public Button _PD20;
    public Button _PD21;
    public Button _PD22;
    public Button _PD23;
    public Button _PD24;
    public Button _PD25;
    public Button _PD26;
    public Button _PD27;
    public Button _PD28;
    public Button _PD29;
    public Button _PD30;
    public Button _PD31;
    public Button _PD32;

    

  


    /// <summary>
    /// Loads at start, so the dots show saved progress before the player can use them.
    /// </summary>
    void Start()
    {
        loadData();
    }

    //Load the progress data
    public void loadData()
    {
        // A key never saved returns 0 from GetInt, so on a first run every dot starts
        // non-interactable.
        _PD01.interactable = PlayerPrefs.GetInt("_pd01") != 0;
        _PD02.interactable = PlayerPrefs.GetInt("_pd02") != 0;
        _PD03.interactable = PlayerPrefs.GetInt("_pd03") != 0;
        _PD04.interactable = PlayerPrefs.GetInt("_pd04") != 0;
        _PD05.interactable = PlayerPrefs.GetInt("_pd05") != 0;
        _PD06.interactable = PlayerPrefs.GetInt("_pd06") != 0;
        _PD07.interactable = PlayerPrefs.GetInt("_pd07") != 0;
        _PD08.interactable = PlayerPrefs.GetInt("_pd08") != 0;
        _PD09.interactable = PlayerPrefs.GetInt("_pd09") != 0;
        _PD10.interactable = PlayerPrefs.GetInt("_pd10") != 0;
        _PD11.interactable = PlayerPrefs.GetInt("_pd11") != 0;
        _PD12.interactable = PlayerPrefs.GetInt("_pd12") != 0;
        _PD13.interactable = PlayerPrefs.GetInt("_pd13") != 0;
        _PD14.interactable = PlayerPrefs.GetInt("_pd14") != 0;
        _PD15.interactable = PlayerPrefs.GetInt("_pd15") != 0;
        _PD16.interactable = PlayerPrefs.GetInt("_pd16") != 0;
        _PD17.interactable = PlayerPrefs.GetInt("_pd17") != 0;
        _PD18.interactable = PlayerPrefs.GetInt("_pd18") != 0;
        _PD19.interactable = PlayerPrefs.GetInt("_pd19") != 0;
        _PD20.interactable = PlayerPrefs.GetInt("_pd20") != 0;
        _PD21.interactable = PlayerPrefs.GetInt("_pd21") != 0;
        _PD22.interactable = PlayerPrefs.GetInt("_pd22") != 0;
        _PD23.interactable = PlayerPrefs.GetInt("_pd23") != 0;
        _PD24.interactable = PlayerPrefs.GetInt("_pd24") != 0;
        _PD25.interactable = PlayerPrefs.GetInt("_pd25") != 0;
        _PD26.interactable = PlayerPrefs.GetInt("_pd26") != 0;
        _PD27.interactable = PlayerPrefs.GetInt("_pd27") != 0;
        _PD28.interactable = PlayerPrefs.GetInt("_pd28") != 0;
        _PD29.interactable = PlayerPrefs.GetInt("_pd29") != 0;
        _PD30.interactable = PlayerPrefs.GetInt("_pd30") != 0;
        _PD31.interactable = PlayerPrefs.GetInt("_pd31") != 0;
        // Any non-zero stored value counts as unlocked, not just 1.
        _PD32.interactable = PlayerPrefs.GetInt("_pd32") != 0;

    }

    //Save the progress data
    public void SaveData()
    {
        // true becomes 1 and false becomes 0, so the next loadData gives the same state back.
        PlayerPrefs.SetInt("_pd01", _PD01.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd02", _PD02.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd03", _PD03.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd04", _PD04.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd05", _PD05.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd06", _PD06.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd07", _PD07.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd08", _PD08.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd09", _PD09.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd10", _PD10.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd11", _PD11.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd12", _PD12.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd13", _PD13.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd14", _PD14.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd15", _PD15.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd16", _PD16.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd17", _PD17.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd18", _PD18.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd19", _PD19.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd20", _PD20.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd21", _PD21.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd22", _PD22.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd23", _PD23.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd24", _PD24.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd25", _PD25.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd26", _PD26.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd27", _PD27.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd28", _PD28.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd29", _PD29.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd30", _PD30.interactable ? 1 : 0);
        PlayerPrefs.SetInt("_pd31", _PD31.interactable ? 1 : 0);
        // Key spellings here must match loadData exactly, or a dot saves under one key and loads
        // from another.
        PlayerPrefs.SetInt("_pd32", _PD32.interactable ? 1 : 0);
        


    }

    void OnDisable()
    {
    }
}
