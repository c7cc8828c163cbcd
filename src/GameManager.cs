/*
 * Holds game state that persists across scenes: it tracks the score and remaining McGuffins,
 * refreshes the UI text, pauses and resumes time, and restarts or advances levels. Pickups and
 * triggers in each scene find it and call StatusCheck, NextLevel or NewGame, and StatusCheck
 * unlocks the level once no McGuffins remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public int score;
    public int currentCollectables;
    public int mcGuffins;
    public Text scoreText;
    public Text mcGuffinsText;
    public GameObject pauseCanvas;
    public GameObject levelLock;
    public List<int> scores;
    float fixedDeltaTime;

    void Awake(){
        
        //singleton pattern
        GameObject[] objs = GameObject.FindGameObjectsWithTag(this.tag);
        // A scene load that brings another copy finds two tagged objects, and the new copy removes
        // itself so the first one keeps its state.
        if (objs.Length > 1){
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        
        if (pauseCanvas == null){
            Debug.LogError("no pause canvas in game manager");
        }
        
        pauseCanvas.SetActive(false);
        // Saved so ContinueGame can restore the physics step that PauseGame sets to zero.
        fixedDeltaTime = Time.fixedDeltaTime;
    }

    void Update(){
        if (Input.GetKeyDown(KeyCode.Escape)){
            PauseGame();
        }
    }

    public void StatusCheck(){
        if (mcGuffins <= 0){
            levelLock.SetActive(false);
        }
        scoreText.text = "Score: " + score.ToString();
        mcGuffinsText.text = "McGuffins: " + mcGuffins.ToString();
    }

    public void NextLevel(){
        Debug.Log("next lv");
        score += 10;
        // Reloads the current build index; the load finishes next frame, so StatusCheck below
        // still sees this scene.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        StatusCheck();
    }

    public void PauseGame(){
        Time.timeScale = 0;
        Time.fixedDeltaTime = 0;
        pauseCanvas.SetActive(true);
    }

    public void ContinueGame(){
        Time.timeScale = 1;
        Time.fixedDeltaTime = fixedDeltaTime;
        pauseCanvas.SetActive(false);
    }

    public void NewGame(){
        Debug.Log("you lost");
        SwitchScene(0);
        currentCollectables = 0;
        mcGuffins = 0;
        AddNewScore(score);

        score = 0;

        scoreText.text = " ";
        mcGuffinsText.text = " ";
    }

    public void AddNewScore(int newScore){
        scores.Add(newScore);
    }

    public void SwitchScene(int nextScene){
        SceneManager.LoadScene(nextScene);
        StatusCheck();
    }
}
