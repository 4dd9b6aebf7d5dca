using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace game
{
	//Object stage. Contain info about: prise; recultat of work; and what shuld be in this stage
	[System.Serializable]
	public class Stage 
	{
		public string StageName;
		[Header("Price & Income")]
		public StagePrice Price;
		public StageIncom Incom;
		[Header("Workers")]
		public List<RequiredWorker> RequiredWorkers;
		public float WorkTime;
		[Header("Stage Sprite")]
		[Tooltip("If set, this sprite would be set after stage completion")]
		public Sprite StageSprite;
		[Header("Interaction")]
		public Interaction interaction;
	}
}
