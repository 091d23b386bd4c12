/*
 * Static helpers that share one System.Random for numbers, colors and shuffling, plus score saving
 * and scene reloading. The last score goes to PlayerPrefs. The best score lives in
 * MainMenuGameManager.BestScore and changes only when SetLastScore is given a higher value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

namespace TalroDor.DontFall
{
	public static class Util 
	{
	    private static System.Random random = new System.Random(); 	
		
		public static int GetRandomNumber(int minimum, int maximum)
		{
			// maximum is exclusive, e.g. (0, 3) returns 0, 1 or 2.
			return random.Next(minimum, maximum);
		}

		public static void SetLastScore(int score)
		{
			PlayerPrefs.SetInt(MainMenuGameManager.SAVE_LASTSCORE, score);
			SetBestScore(score);
			PlayerPrefs.Save();
		}

		private static void SetBestScore(int score)
		{
			int bestScore = GetBestScore();

			// Only a strictly higher score replaces the best, so ties leave it unchanged.
			if(score > bestScore)
				MainMenuGameManager.BestScore = score;
		}

		public static int GetBestScore()
		{
			return MainMenuGameManager.BestScore;
		}

		public static int GetLastScore()
		{
			return PlayerPrefs.GetInt(MainMenuGameManager.SAVE_LASTSCORE, 0);
		}

		public static void ReloadLevel()
		{
			PlayerPrefs.Save();
			DOTween.KillAll(false);  
			GC.Collect(); 
			Resources.UnloadUnusedAssets();
		    // The scene loads asynchronously, so the second collect and unload run before the new
		    // scene is in place.
		    UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex); 
			GC.Collect(); 
			Resources.UnloadUnusedAssets();
		}
		   
		public static void Shuffle<T>(this IList<T> list)  
		{  
		    // This is a Fisher–Yates shuffle: from the end, each slot n swaps with a random index
		    // in 0..n inclusive, and lists of 0 or 1 items stay unchanged.
		    int n = list.Count;  
		    while (n > 1) {  
		        n--;  
		        int k = random.Next(n + 1);  
		        T value = list[k];  
		        list[k] = list[n];  
		        list[n] = value;  
		    }  
		}

		public static Color GetRandomColor()
		{
			var color = new HSBColor ();
			color.h = Util.RandomValue ();
			// Hue is fully random, while saturation stays within 0.3–0.4 and brightness within
			// 0.45–0.6.
			color.s = Util.RandomRange (0.3f, 0.4f);
			color.b = Util.RandomRange (0.45f, 0.6f);
			color.a = 1f;

			return color.ToColor ();
		}

		public static Color ChangeHue(this Color c, float hueValue)
		{
			var color = HSBColor.FromColor (c);
			color.h = hueValue;
			return color.ToColor ();
		}

		public static float RandomValue()
		{
			return (float)random.NextDouble();
		}

		public static float RandomRange(float min, float max)
		{
			// Maps [0,1) linearly onto [min,max), e.g. (2, 4) with 0.5 gives 3.
			return min + (float)random.NextDouble() * (max - min);
		}

		public static int RandomRange(int min, int max)
		{
			// The int overload also excludes max.
			return random.Next (min, max);
		}
    }
}
