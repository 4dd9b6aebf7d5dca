/*
 * Holds the stages of one object and a 1-based current_stage index into them. By default there is
 * one empty stage and the index is 1; stages are looked up by StageName, and the first match wins.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

namespace game
{
	//Конфигурация обьекта, соделжит информацию и о всех возможных данных ля одного обекта
	[System.Serializable]
	public class CObjectConfig 
	{
		public UnityEvent DefaultInteraction;

		public int current_stage;
		public List<Stage> stages;

		public CObjectConfig()
		{
			// Index 1 means stages[0]; 0 or any value above stages.Count makes GetCurrentStage
			// return null.
			current_stage = 1;
			stages = new List<Stage> { new Stage() };
		}

		public Stage GetStageByName(string _name)
		{
			return stages.Find((Stage stage) =>
				{
					return stage.StageName == _name;
				});
		}

		public void SetStageByName(string _name)
		{
			int res = stages.FindIndex((Stage stage) =>
				{
					return stage.StageName == _name;
				});

			// An unknown name leaves current_stage unchanged.
			if (0 <= res)
				current_stage = res + 1;
		}

		//Return current stage in list
		public Stage GetCurrentStage()
		{
			if(current_stage > 0 && current_stage <= stages.Count)
				return stages[current_stage - 1];
			return null;
		}
	}
}
