using System.Collections.Generic;
using UnityEngine;

public class LevelForExpManager
{
	//Dictionary to store expForModel.
	public static Dictionary<int,ExpModel> expForModelDic = new Dictionary<int,ExpModel>();
	//Function to Store PopulateExperience
	public static void PopulateExperience()
	{
		ExpDefinationData.ReLoad();
	}
	
	//Function to Get the XML values for Exp.
	public static int GetExp(int level)
	{
		ExpModel model = new ExpModel();

		bool evaluation = expForModelDic.TryGetValue(level, out model);
		if(evaluation)
		{
			return model.exp;
		}
		else
		{
			Debug.LogError("Level doesn't exist, check the ExpForLevel.XML for " + level );
			// Levels missing from the table fall back to these fixed values rather than 0, so
			// later level maths keeps working.
			return 975000;
		}
	}

	//Function to Get the XML values for OfferSum.
	public static int GetOfferSum(int level)
	{
		ExpModel model = new ExpModel();
		
		bool evaluation = expForModelDic.TryGetValue(level, out model);
		if(evaluation)
		{
			return model.offerSum;
		}
		else
		{
			Debug.LogError("Level doesn't exist, check the ExpForLevel.XML for " + level );
			return 1176;
		}
	}
}
