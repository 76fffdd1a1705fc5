using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Serializable] //agar json readable
internal class Coord
{
    public Vector3 sun;
    public Vector3 moon; 
    public Vector3 tip;
}

[Serializable] //agar json readable
internal class Data
{
    public Coord[] coords;
    public string startTime;
    /// <summary>
    /// Set from startTime after parsing, because JsonUtility does not fill DateTime fields.
    /// </summary>
    public DateTime start;
}


public class MainController : MonoBehaviour
{
    // NOTE : Position = y-axis, Height = z-axis, Width = x-axis

    // Game Object (GO)
    [SerializeField] private GameObject earth;
    [SerializeField] private GameObject moon; 
    [SerializeField] private GameObject directionalLight;
    [SerializeField] private GameObject spotLight;
    [SerializeField] private GameObject mainCamera;

    // GO UI
    [SerializeField] private TextAsset[] dataFiles;
    [SerializeField] private Slider slider;
    [SerializeField] private TextMeshProUGUI displayTime;
    [SerializeField] private Button playButton;
    [SerializeField] private TMP_Dropdown dateSelector;

    // Variable
    private Data[] datas;
    private int currentData;
    private float totalTime;
    private float currentTime;

    /// <summary>
    /// Coordinate samples advanced per second of playback, not the render rate.
    /// </summary>
    [SerializeField] float framePerSecond = 30f;
    [SerializeField] float lightIntensity = 50f;

    bool autoPlay;

    void Start()
    {
        // Initiate
        datas = new Data[dataFiles.Length];
        for (int i = 0; i < dataFiles.Length; i++)
        {
            datas[i] = JsonUtility.FromJson<Data>(dataFiles[i].text); //text berupa JSON ini akan diubah sebagai class Data
            datas[i].start = DateTime.Parse(datas[i].startTime);
            // Option order matches datas order, so ChangeData's index selects the same file. The
            // dropdown must start with no options.
            dateSelector.options.Add(new TMP_Dropdown.OptionData(datas[i].start.ToString("yyyy-MM-dd")));
        }

        // Called before the slider listener is added, so setting slider.value inside SetPosition
        // does not call back into it here.
        SetPosition(0.0f); //start value slider adalah 0 dan tanggal pertama bulan purnama

        // Event Listener
        slider.onValueChanged.AddListener(SetPosition); //mengatur slider dan ialog value
        playButton.onClick.AddListener(ChangeAutoPlayState); // mengatur tombol play and stop

        // Mengatur dropdown untuk tanggal bulan purnama
        dateSelector.value = 0;
        dateSelector.RefreshShownValue();
        dateSelector.onValueChanged.AddListener(ChangeData);
    }

    void ChangeAutoPlayState()
    {
        // tulisan akan berubah sesuai button active
        if (autoPlay)
        {
            autoPlay = false;
            playButton.GetComponentInChildren<TextMeshProUGUI>().text = "PLAY";
        }
        else
        {
            autoPlay = true;
            playButton.GetComponentInChildren<TextMeshProUGUI>().text = "STOP";
        }
    }

    void Update()
    {
        if (autoPlay)
        {
            Coord[] coords = datas[currentData].coords;
            // With 1442 coords at 30 per second, time grows by 30/1440 ≈ 0.021 each second, so a
            // full run lasts 48 s.
            SetPosition(currentTime + Time.deltaTime * framePerSecond / (coords.Length-2));
            if (currentTime >= 1.0f)
            {
                ChangeAutoPlayState();
            }
        }
    }

    void SetPosition(float time)
    {
        Coord[] coords = datas[currentData].coords;
        DateTime start = datas[currentData].start;

        currentTime = time;
        // Time 0..1 maps to sample 0..Length-2, which keeps intNextPointer ≤ Length-1 at time 1.
        // Example: 5 coords and time 0.6 give 1.8, so samples 1 and 2 are blended with weight 0.8.
        float floatPointer = time * (coords.Length - 2);
        int intPointer = (int)floatPointer;
        int intNextPointer = intPointer + 1;

        // currentTime is already set, so Update's >= 1 check still ends playback even when this
        // returns early.
        if (intNextPointer >= coords.Length)
        {
            return; //index out of bounds
        }

        float subTime = floatPointer - intPointer;
        Vector3 sun = coords[intPointer].sun * (1.0f - subTime) + coords[intNextPointer].sun * subTime;
        Vector3 moon = coords[intPointer].moon * (1.0f - subTime) + coords[intNextPointer].moon * subTime;
        Vector3 tip = coords[intPointer].tip * (1.0f - subTime) + coords[intNextPointer].tip * subTime;

        this.moon.transform.position = moon;
        spotLight.transform.position = tip;

        // Mengatur Directional light
        directionalLight.transform.rotation = Quaternion.LookRotation(-sun.normalized); //rotation = arah cahaya (jika matahari di kiri, maka cahaya akan datang dari arah kiri). normalized karena direction tidak butuh depth

        // Mengatur Spot Light
        float range = tip.magnitude;
        // Range is the tip's distance from the world origin plus 20%. A tip 100 units away gives
        // range 120.
        spotLight.GetComponent<Light>().range = range * 1.2f;

        // Atur Displaytime dan Slider value
        displayTime.SetText(start.AddMinutes(Math.Round(floatPointer, 0)).ToString("yyyy-MM-dd HH:mm") + " UTC"); //"yyyy-MM-dd HH:mm" untuk mengatur format catatan dari html yang memiliki suffix interger sehingga dikonversikan ke bentuk jam
        slider.value = time; 
    }

    void ChangeData(int index)
    {
        currentData = index;

        SetPosition(0.0f);

        if (autoPlay)
        {
            ChangeAutoPlayState();
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }

}
