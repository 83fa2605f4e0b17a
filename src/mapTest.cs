/*
 * Loads the Main clip from a map SWF, hides ten large sector clips after filling their planet
 * slots and labels with random values, and adds the map to the stage of the
 * InteractiveMovieClipBehaviour on this object. Frame scripts on the map then re-randomize the
 * sectors (frame 1), restart each child clip (frame 7), and stop and hide the sectors (frame 16).
 */
using UnityEngine;

public class mapTest : MonoBehaviour {

	pumpkin.display.Stage OurStage;
	pumpkin.display.MovieClip map;
	pumpkin.display.MovieClip[] bigSector;
	bool playForward;
	pumpkin.display.MovieClip[] smallSector;

	// Use this for initialization
	void Start () {
		
		OurStage = GetComponent<InteractiveMovieClipBehaviour>().stage;
		
		map = new pumpkin.display.MovieClip("FlashGUI/animationSources/map.swf:Main");
		map.looping = false;
		map.gotoAndPlay(1);
		
		bigSector = new pumpkin.display.MovieClip[10];
		// Sector names run from 1 to 10 while the array is 0-based, hence i-1.
		for(int i = 1; i <= 10; i++) {
			bigSector[i-1] = map.getChildByName<pumpkin.display.MovieClip>("sector"+i+"Big");
			bigSector[i-1].visible = false;
			for(int j = 1; j <= 5; j++) {
				// Random.Range with int arguments excludes the maximum, so Range(1,2) is always 1
				// and every planet stops on frame 1; the labels get 2 to 99998.
				bigSector[i-1].getChildByName<pumpkin.display.MovieClip>("planet"+j).gotoAndStop(Random.Range(1,2));
				bigSector[i-1].getChildByName<pumpkin.text.TextField>("text"+j).text = "" + Random.Range(2,99999);
			}
			bigSector[i-1].stopAll();
		}
		
		map.addFrameScript(16, StopShit);
		map.addFrameScript(7, PlayFromStart);
		map.addFrameScript(1, HideAllAlfaVisible);
		OurStage.addChild(map);
	}
	
	void HideAllAlfaVisible(pumpkin.events.CEvent e) {
		for (int i = 1; i <= 10; i++) {
			bigSector[i-1] = map.getChildByName<pumpkin.display.MovieClip>("sector"+i+"Big");
			bigSector[i-1].visible = false;
			for(int j = 1; j <= 5; j++) {
				bigSector[i-1].getChildByName<pumpkin.display.MovieClip>("planet"+j).gotoAndStop(Random.Range(1,2));
				bigSector[i-1].getChildByName<pumpkin.text.TextField>("text"+j).text = "" + Random.Range(2,99999);
			}
		}
	}
	
	void StopShit(pumpkin.events.CEvent e) {
		HideAllBigSectors();
	}
	
	void HideAllBigSectors() {
		for(int i = 0; i < 10; i++) {
			bigSector[i].stopAll();
			bigSector[i].visible = false;
		}
	}
	
	void PlayFromStart(pumpkin.events.CEvent e) {
		// The explicit cast throws for a child that is not a MovieClip, and the exception is
		// logged before the loop moves on to the next child.
		for(int i = 0; i < map.numChildren; i++) {
			pumpkin.display.DisplayObject DO = map.getChildAt(i);
			try {
				pumpkin.display.MovieClip MC = (pumpkin.display.MovieClip)DO;
				if (MC!=null) MC.gotoAndPlay(1);
			} catch (System.Exception ex) {
				Debug.Log(ex);
			}
		}
		
	}
}
