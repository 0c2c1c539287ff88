/*
 * Shows one hunter's row on the post-battle experience screen. CreateNew finds the child widgets,
 * then fills in the portrait, AP pips, health and level, and awards experience. The experience bar
 * is then tweened from its old fill to its new fill, but only after TimeToTween sets fadedIn. On
 * each level-up the bar fills completely, the level label goes up by one, a level-up effect plays,
 * and the bar starts again from empty until it reaches the final value. Dead hunters get a red
 * portrait and no tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpLine : MonoBehaviour 
{
	private UISprite icon;
	private UISprite background;
	private UILabel hunterName;
	private UILabel level;
	private List <GameObject> apBars;
	private UISprite healthBar;
	private UISprite expBar;
	public HunterInfo hunterToShow;
	private UILabel expGained;
	private UILabel newStats;
	
	private Vector3 startScale;
	private Vector3 endScale;
	private float journeyLength;
	private float fracJourney;
	private float startTime;
	private bool startTween;
	private bool fullLevel;
	
	private int startLevel;
	private UISpriteAnimation levelUpEf;
	
	private bool fadedIn;
	
	private void Initialize()
	{
		icon = transform.FindChild("Profile").GetComponent<UISprite>();
		icon.MakePixelPerfect();
		
		hunterName = transform.FindChild("Name").GetComponent<UILabel>();
		
		apBars = new List<GameObject>();
		GameObject currentAp = null;
		// The row is expected to have six AP pips, with children named "0" to "5" under "Ap".
		for(int i = 0; i < 6; ++i)
		{
			currentAp = transform.FindChild("Ap/"+i.ToString()).gameObject;
			if(currentAp != null)
			{
				apBars.Add(currentAp);
			}
		}
		
		healthBar = transform.FindChild("HealthBar/Foreground").GetComponent<UISprite>();
		expBar = transform.FindChild("ExpBar/Foreground").GetComponent<UISprite>();
		level = transform.FindChild("Level").GetComponent<UILabel>();
		levelUpEf = level.transform.FindChild("LevelUp").GetComponent<UISpriteAnimation>();
		levelUpEf.framesPerSecond = 25;
		levelUpEf.enabled = false;
		expGained = transform.FindChild("NewExp").GetComponent<UILabel>();
		newStats = transform.FindChild("NewStats").GetComponent<UILabel>();
	}
	
	public void CreateNew(HunterInfo newHunter)
	{
		Initialize();
		
		hunterToShow = newHunter;
		
		hunterName.text = newHunter.hunterName;

		UpdateLine();
		
		fadedIn = false;
	}
	
	public void UpdateLine()
	{
		if(hunterToShow.unique == 1)
		{
			// Unique hunters use a portrait named after the hunter, and the others use one named
			// after their weapon.
			icon.spriteName = hunterToShow.hunterName.ToString()+"Profile";
		}
		else 
		{
			icon.spriteName = hunterToShow.weapon.weaponName.ToString()+"Profile";
		}
		icon.MakePixelPerfect();
		
		for(int i = 0; i < 6; ++i)
		{
			if(i < hunterToShow.currentAp)
			{
				apBars[i].SetActive(true);
			}
			else
			{
				apBars[i].SetActive(false);
			}
		}
		
		// The bar's scale is the fraction of the stat, for example 30 of 40 hp gives 0.75. These
		// bars are drawn with the values from before this battle's experience is awarded.
		healthBar.transform.localScale = new Vector3(1.0f, hunterToShow.currentHp / (hunterToShow.maxHp*1.0f), 1.0f);
		expBar.transform.localScale = new Vector3(hunterToShow.exp.x/(hunterToShow.exp.y*1.0f), 1.0f, 1.0f);
		level.text = hunterToShow.level.ToString();
		// Records the level from before the award, so that ExpBarTween and Update can count the
		// level-ups one at a time.
		startLevel = hunterToShow.level;
		
		if(!hunterToShow.dead)
		{
			// These are snapshots taken before WonExpFighting runs, so the level-up text can show
			// how much each stat grew.
			int firstAp = hunterToShow.maxAp;

			int firstHp = hunterToShow.maxHp;
			Vector2 firstBasicDamage = hunterToShow.basicDamage;
			expGained.text = "\n[C200FF] +"+hunterToShow.WonExpFighting().ToString()+"[-]";
			// This check comes after WonExpFighting has been called in the line above, so it sees
			// any level change that call made.
			if(hunterToShow.level > startLevel)
			{
				expGained.text += "\nlevel up!";
				animation.clip = animation.GetClip("TweenExpLvlUp");
				newStats.text = "+"+(hunterToShow.maxHp - firstHp).ToString()+" hp\n+"+(hunterToShow.maxAp - firstAp).ToString()+" ap\n+"+(hunterToShow.basicDamage.x - firstBasicDamage.x).ToString()+" dmg";
			}
			animation.Play();
			
			ExpBarTween();
		}
		else 
		{
			icon.color = Color.red;
			expGained.text = "\n R.I.P";
			expGained.color = Color.red;
			animation.Play();
		}
	}
	
	private void ExpBarTween ()
	{
		if(expBar.transform.localScale.x != hunterToShow.exp.x/(hunterToShow.exp.y*1.0f))
		{
			// A bar that is already full, left from a previous level, restarts from empty.
			if(expBar.transform.localScale.x == 1.0f)
			{
				expBar.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
			}
			
			startScale = expBar.transform.localScale;
			
			
			// While the level shown is behind the real level, the target is a full bar, and the
			// remainder is tweened on the next pass.
			if(startLevel < hunterToShow.level)
			{
				endScale = Vector3.one;
				fullLevel = true;
			}
			else
			{
				endScale = new Vector3(hunterToShow.exp.x/(hunterToShow.exp.y*1.0f), 1.0f, 1.0f);
			}
			// The tween length is the distance left to fill. A length of zero or less means Update
			// never animates.
			journeyLength = endScale.x - startScale.x;
			
			startTime = Time.time;
			startTween = true;
		}
	}
	
	public void ClearInfo()
	{
		hunterToShow = null;
	}
		
	void Update ()
	{
		if(fadedIn)
		{
			if(startTween && journeyLength > 0.0f)
			{
				// The bar fills at 0.2 of its width per second. For example, going from 0.25 to
				// 1.0 gives a length of 0.75 and takes 3.75 s.
				float distCovered = (Time.time - startTime)*0.2f;
				fracJourney = distCovered/(journeyLength*1.0f);
				
				// Lerp clamps values past 1, so the bar stops exactly at endScale.
				expBar.transform.localScale = Vector3.Lerp(startScale, endScale, fracJourney);
				
				if(fracJourney >= 1.0f)
				{
					startTween = false;
					if(fullLevel)
					{
						fullLevel = false;
						startLevel +=1;
						level.text = startLevel.ToString();
						
						levelUpEf.enabled = true;
						levelUpEf.Reset();
						
						for(int i = 0; i < 6; ++i)
						{
							if(i < hunterToShow.currentAp)
							{
								apBars[i].SetActive(true);
							}
							else
							{
								apBars[i].SetActive(false);
							}
						}
						
						healthBar.transform.localScale = new Vector3(1.0f, hunterToShow.currentHp / (hunterToShow.maxHp*1.0f), 1.0f);
						
						// Starts the next segment. The bar is at 1.0 now, so ExpBarTween resets it
						// to 0 and aims for either another full bar or the final fraction.
						ExpBarTween();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Gates the tween in Update so the bar only starts moving once this is called.
	/// </summary>
	public void TimeToTween()
	{
		fadedIn = true;
	}
}
