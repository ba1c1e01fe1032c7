/*
 * Drives the success results screen after a play. InitView picks the mission, challenge or
 * land-now panel from Master.currentPlayBox, fills it, logs end-of-level analytics once and
 * prepares the next play. Home, Restart, Next and Replay each log an analytics event keyed by play
 * type, then load a scene or another view, most of them after the no-internet popup and an
 * interstitial. Update maps the restart and pause keys to Restart and Next. The shared state lives
 * in Master.currentPlayBox, which loadDataForNextPlay advances before the Next button is enabled.
 */
using System.Collections.Generic;
using System.Linq;
using Fabric.Answers;
using UnityEngine;

public class MenuViewWin : MenuView
{
    public UIButton nextButton;

    public GameObject MissionResult;
    public GameObject ChallengeResult;
    public GameObject FastLandResult;

    public MenuMapManager menuMissionMapManager; 
    public MenuMapManager menuFastLandMapManager; 

    public MenuWeatherManager missionWeatherManager;
    public MenuWeatherManager fastlandWeatherManager;

    public ChallengerResultManager challengerResultManager;
    public UILabelWriter challengerTitle;
    public UILabelWriter challengerResultDesc;
    public UILabelWriter challengerResult;
    public UILabelWriter totalStars;

    public UILabel missionTitle;
    public FastLandResultManager fastLandResultManager;        

    /// <summary>
    /// Limits the skip-triggered interstitial to the first InitView of this component.
    /// </summary>
    private bool firstTime = true;

    /// <summary>
    /// Set on the first InitView so that reopening the view does not log the level end a second
    /// time.
    /// </summary>
    private bool analitycsSended = false;

    public override void InitView()
    {
        iAD.LoadBannerIfNeeded("banner_game_end_win");


        // Only when the level was skipped, and only once, the no-internet popup runs and then
        // shows the interstitial.
        if (Level.ActiveLevel.skipPressed && firstTime)
        {
            firstTime = false;
            PopupNoInternet.instance.ShowIfNeeded(delegate
            {
                iAD.StaticShowInterstitial("game_legacy");
            });
        }

        base.InitView();
        // Resets the time scale to 1, whatever value gameplay left behind.
        Time.timeScale = 1f;

        // The branches are exclusive, and a play that is none of mission, challenge or land-now
        // fills no panel here but is still logged below.
        if (Master.currentPlayBox.isMission)
        {
            initFromMission(Master.currentPlayBox.levelTitle, Master.currentPlayBox.mission, false);
        }
        else if (Master.currentPlayBox.isChallenge)
        {
            initFromChallenger(Master.currentPlayBox.challenge, false);
        }
        else if (Master.currentPlayBox.isFastLand)
        {
            initFromFastLand(Master.currentPlayBox.levelTitle, Master.currentPlayBox.fastland, false);
        }

        if (!analitycsSended)
        {
            analitycsSended = true;

            if (Master.currentPlayBox.isFastLand)
            {
                Answers.LogLevelEnd("LANDNOW");

                RAnalytics.DesignEvents("LANDNOW", "Results", "TotalResults");
                RAnalytics.DesignEvents("LANDNOW", "Results", "MissionWin", Master.Aircraft, Master.currentPlayBox.level + "");
            }
            else if (Master.currentPlayBox.isMission)
            {
                Answers.LogLevelEnd("CAREER");

                RAnalytics.DesignEvents("CAREER", "Results", "TotalResults");
                // Missions report a fixed '1_Win', while the challenge branch below reports the
                // stars actually earned.
                RAnalytics.DesignEvents("CAREER", "Results", "MissionWin", Master.currentPlayBox.PlayID + "_Win", "1_Win");
            }
            else if( Master.currentPlayBox.isChallenge )
            {
                Answers.LogLevelEnd("CAREER");

                RAnalytics.DesignEvents("CAREER", "Results", "TotalResults");
                RAnalytics.DesignEvents("CAREER", "Results", "MissionWin", Master.currentPlayBox.PlayID + "_Win", Master.currentPlayBox.challenge.starsAcquiredForLastPlay +  "_Win");
            }
            else if (Master.currentPlayBox.isFlightSimulator)
            {
                Answers.LogLevelEnd("FLIGHTSIM");

                RAnalytics.DesignEvents("FLIGHTSIM", "Results", "TotalResults");
                RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionWin", Master.Aircraft, Master.currentPlayBox.subLevel + "");
            }
        }

        // Next-play data is loaded first, so the hasNextLevel value read two lines down reflects
        // it.
        Master.currentPlayBox.loadDataForNextPlay();
        nextButton.isEnabled = true;
        nextButton.isEnabled = Master.currentPlayBox.hasNextLevel;              
    }

    /// <summary>
    /// Returns the localized new-trophy sentence with the trophy title substituted for {0}, or an
    /// empty string when Master.newThrophy returns null, so callers can always append the result.
    /// </summary>
    public string getNewThrophyString(string forWhat)
    {
        UserStat stat = Master.newThrophy();
        if (stat != null)
        {
            return  string.Format(Localization.Get(forWhat + "_result_newtrophy"), stat.title);
        }
        return string.Empty;
    }


    public void initFromChallenger(ChallengerBase challenger, bool animated)
    {  
        ChallengeResult.SetActive(true);
        MissionResult.SetActive(false);
        FastLandResult.SetActive(false);

        // forWhat picks the description from the best medal the challenge holds overall, using the
        // no-argument checks; forWhat2 picks the title from the medal of the last play alone.
        string forWhat = "challenge_result_";
        if(challenger.hasGold())
        {
            forWhat += "gold";
        }
        else if(challenger.hasSilver())
        {
            forWhat += "silver";
        }
        else if(challenger.hasBronze())
        {
            forWhat += "bronze";
        }
        else
        {
            forWhat += "fail";
        } 


        string forWhat2 = "challenge_result_";
        if (challenger.hasGold(challenger.targets.lastPlay))
        {
            forWhat2 += "gold_title";
        }
        else if (challenger.hasSilver(challenger.targets.lastPlay))
        {
            forWhat2 += "silver_title";
        }
        else if (challenger.hasBronze(challenger.targets.lastPlay))
        {
            forWhat2 += "bronze_title";
        }
        else
        {
            forWhat2 += "fail_title";
        } 



        // A lastRecord of -1 marks a first attempt and adds '_first' to the description only.
        // Otherwise a negative compareValue of the previous record against userRecord adds
        // '_newrecord' to both keys. Example: gold overall, silver on the last play and a new
        // record give 'challenge_result_gold_newrecord' and
        // 'challenge_result_silver_title_newrecord'.
        if (challenger.targets.lastRecord == -1)
        {
            forWhat += "_first";
        }
        else if (challenger.compareValue(challenger.targets.lastRecord, challenger.targets.userRecord) < 0 )
        {
            forWhat += "_newrecord";
            forWhat2 += "_newrecord";
        }
        else
        {
            forWhat += "_norecord";
        }

        challengerTitle.setText(Master.currentPlayBox.TitleAndNumber, animated);
        // The formatted last-play value goes on the first line and the localized title on the
        // second.
        challengerResult.setText(challenger.formatValue(challenger.targets.lastPlay) + "\n" + Localization.Get(forWhat2), animated);

        // The description always animates, while the other labels follow the animated argument.
        challengerResultDesc.setText(Localization.Get(forWhat) + getNewThrophyString("challenge"), true);

        challengerResultManager.initFromChallenger(challenger, true);

        List<ChallengerBase> localChallengers = ChallengerBase.getChallengers(Master.currentPlayBox.level);
        int totalStarsN = ChallengerBase.getSumOfStarsOf(localChallengers);
        // The denominator counts three stars per challenge in the level, so four challenges with
        // seven stars earned show '7/12'.
        totalStars.setText(string.Format("{0}/{1}", totalStarsN, localChallengers.Count()  * 3), animated);
    }

    public void initFromMission(string scenario, MissionSummary mission, bool animated)
    {                      
        menuMissionMapManager.initFromAirport(scenario, mission.airport, animated);
        ChallengeResult.SetActive(false);
        MissionResult.SetActive(true);
        FastLandResult.SetActive(false);

        this.missionTitle.text = Localization.Get("mission_result_success") + getNewThrophyString("mission");

        missionWeatherManager.initFromMission(mission, animated);
    }

    public void initFromFastLand(string scenario, FastLand fastLand, bool animated){

        menuFastLandMapManager.initFromAirport(scenario, fastLand.airport, animated);
        ChallengeResult.SetActive(false);
        MissionResult.SetActive(false);
        FastLandResult.SetActive(true);


        fastlandWeatherManager.initFromFastLand(fastLand, animated);
        fastLandResultManager.InitForSuccessLanding();       
    }

    /// <summary>
    /// Logs the menu event for the play type. After the popup and the 'game_end' interstitial, it
    /// restores the time scale and loads the main menu scene.
    /// </summary>
    public void Home()
    {
        if (Master.currentPlayBox.isFastLand)
        {
            RAnalytics.DesignEvents("LANDNOW", "Results", "MissionMenu", Master.Aircraft, Master.currentPlayBox.level + "");
        }
        else if (Master.currentPlayBox.isMission)
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionMenu", Master.currentPlayBox.PlayID + "_Menu");
        }
        else if( Master.currentPlayBox.isChallenge )
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionMenu", Master.currentPlayBox.PlayID + "_Menu");
        }
        else if (Master.currentPlayBox.isFlightSimulator)
        {
            RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionMenu", Master.Aircraft, Master.currentPlayBox.subLevel + "");
        }

        PopupNoInternet.instance.ShowIfNeeded(delegate { 
            iAD.StaticShowInterstitialAndCall("game_end", delegate
            {
                Time.timeScale = 1f;
                MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
            });
        });
        
    }

    /// <summary>
    /// Reloads the currently loaded scene after the interstitial, recalibrating input and restoring
    /// the time scale before the load.
    /// </summary>
    public void Restart()
    {
        if (Master.currentPlayBox.isFastLand)
        {
            RAnalytics.DesignEvents("LANDNOW", "Results", "MissionRetry", Master.Aircraft, Master.currentPlayBox.level + "");
        }
        else if (Master.currentPlayBox.isMission)
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionRetry", Master.currentPlayBox.PlayID + "_Retry", "1_Retry");
        }
        else if( Master.currentPlayBox.isChallenge )
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionRetry", Master.currentPlayBox.PlayID + "_Retry", Master.currentPlayBox.challenge.starsAcquiredForLastPlay + "_Retry");
        }
        else if (Master.currentPlayBox.isFlightSimulator)
        {
            RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionRetry", Master.Aircraft, Master.currentPlayBox.subLevel + "");
        }


        PopupNoInternet.instance.ShowIfNeeded(delegate { 
            iAD.ShowEndOrStartInterstitialAndCall(() =>
            {
                InputManager.ActiveInputManager.SetCalibration();
                Time.timeScale = 1f;
                MenuMaster.PlaySceneLevel(Application.loadedLevelName);
            });
        });
    }

    public void Next()
    {
        // When the next play belongs to another campaign screen, the campaign menu, scenario and
        // selected tab are stored with AutoStartNext set, and Home takes the player to the main
        // menu. Otherwise the NextLevel view is loaded in place.
        if (Master.currentPlayBox.goToMenu)
        {
            Master.ActiveMenu = "Campaign";
            Master.CampaignScenario = Master.currentPlayBox.nextScenarioID;
            // The tab index is saved under the key '<scenario>_tabSelected'.
            PlayerPrefs.SetInt(Master.CampaignScenario + "_tabSelected", Master.currentPlayBox.nextTabIndex);
            Master.AutoStartNext = true;
            Home();
        }
        else
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionNext", Master.currentPlayBox.PlayID + "_Next");

            PopupNoInternet.instance.ShowIfNeeded(delegate { 
                iAD.StaticShowInterstitialAndCall("game_end", delegate
                {
                    MenuMaster.instance.LoadView("NextLevel");
                });
            });
        }
    }

    public void Replay()
    {
        if (Master.currentPlayBox.isFastLand)
        {
            RAnalytics.DesignEvents("LANDNOW", "Results", "MissionReplay", Master.Aircraft, Master.currentPlayBox.level + "");
        }
        else if (Master.currentPlayBox.isMission)
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionReplay", Master.currentPlayBox.PlayID + "_Replay");
        }
        else if( Master.currentPlayBox.isChallenge )
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionReplay", Master.currentPlayBox.PlayID + "_Replay");
        }
        else if (Master.currentPlayBox.isFlightSimulator)
        {
            RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionReplay", Master.Aircraft, Master.currentPlayBox.subLevel + "");
        }                                        

        // Unlike Home, Restart and Next, Replay switches view directly, with no popup and no
        // interstitial.
        MenuMaster.instance.LoadView("Replay");
    }


    void Update()
    {
        if (Input.GetButtonUp("KeyRestart"))
        {
            Restart();
        }
        // The pause key advances only while the Next button is enabled, which InitView ties to
        // hasNextLevel.
        if (nextButton.isEnabled)
        {
            if (Input.GetButtonUp("KeyPause"))
            {
                Next();
            }
        }
    }
}
