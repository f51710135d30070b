/*
 * The upgrade screen's figures for the chosen car. For power, control and brake (in that order in
 * every array) setInfo shows the grade bar, the technology points held against those the next
 * grade needs, and the next grade's price in gold or in the car's rating points; at the top grade
 * both read "Max" and the system's upgrade button is switched off. showArrowMove plays the arrow
 * beside an upgraded system.
 */
using UnityEngine;

namespace CarFactory
{
	public class CarUpgradeDataShow : MonoBehaviour
	{
		/// <summary>
		/// 等级进度
		/// </summary>
		public UISpriteDynamic[] sprGradeProgress;

		/// <summary>
		/// 拥有的科技点 / 升级需要的科技点
		/// </summary>
		public UILabel[] labTechnologyPoint;

		/// <summary>
		/// 升级需要的金币或者评级点数
		/// </summary>
		public UILabel[] labPrice;

		/// <summary>
		/// 价格为金币时显示的符号
		/// </summary>
		public GameObject[] goldSigns;

		/// <summary>
		/// 价格为评级点数时显示的符号
		/// </summary>
		public GameObject[] carPointSigns;

		/// <summary>
		/// 升级成功时移动的箭头
		/// </summary>
		public UITweener[] arrowMoves;

		/// <summary>
		/// 拥有的评级点数
		/// </summary>
		public UILabel labCarPointNum;

		/// <summary>
		/// 等级进度最大精灵的像素宽度
		/// </summary>
		public float MaxSpriteLength = 100;

		private UIButton[] btnUpgrades;

		void Awake()
		{
			UICarUpgrade uiCarUpgrade = gameObject.GetComponent<UICarUpgrade>();
			btnUpgrades = new UIButton[] { uiCarUpgrade.btnPowerUpgrade, uiCarUpgrade.btnControlUpgrade, uiCarUpgrade.btnBrakeUpgrade };
		}

		/// <summary>
		/// 显示车辆的升级数据
		/// </summary>
		/// <param name="playerCarID">玩家当前车辆的ID</param>
		public void setInfo(int playerCarID)
		{
			WelveVo.UserCarStruct dataUserCar = WelveVo.Table_UserCar.QueryRow(playerCarID);
			if (null == dataUserCar)
			{
				return;
			}
			int carID = dataUserCar.carID;
			int[] grades = { dataUserCar.powerGrade, dataUserCar.controlGrade, dataUserCar.brakeGrade };
			int[][] baseShowRates = { CarDataShow.powerBaseShowRate, CarDataShow.controlBaseShowRate, CarDataShow.brakeBaseShowRate };

			for (int i = 0; i < grades.Length; i++)
			{
				// The bar fills as on the car show: the car's base share plus a tenth of the rest per grade.
				float baseHave = baseShowRates[i][carID - 1];
				sprGradeProgress[i].SetWidth((int)((baseHave + grades[i] * (100.0f - baseHave) * 0.1f) * 0.01f * MaxSpriteLength));

				TechnologyPointType technologyPointType = (TechnologyPointType)(i + 1);
				bool isMaxGrade = grades[i] >= PlayerCarManage.HIGHEST_GRADE;
				btnUpgrades[i].isEnabled = !isMaxGrade;
				if (isMaxGrade)
				{
					labTechnologyPoint[i].text = "Max";
					labPrice[i].text = "Max";
					NGUITools.SetActive(goldSigns[i], false);
					NGUITools.SetActive(carPointSigns[i], false);
					continue;
				}

				// Prices of the next grade, as PlayerCarManage charges them: gold when the table asks
				// for gold, else the car's rating points.
				int nextGrade = grades[i] + 1;
				labTechnologyPoint[i].text = PlayerPossessData.GetTechnologyPoints(technologyPointType) + "/" + WelveVo.Table_Car.UpgradePriceTechnologyPoint(carID, nextGrade);
				int goldNum = WelveVo.Table_Car.UpgradePriceGoldNum(carID, nextGrade);
				NGUITools.SetActive(goldSigns[i], goldNum > 0);
				NGUITools.SetActive(carPointSigns[i], goldNum <= 0);
				labPrice[i].text = string.Empty + (goldNum > 0 ? goldNum : WelveVo.Table_Car.UpgradePriceCarPoint(carID, nextGrade));
			}

			labCarPointNum.text = "X " + PlayerPossessData.GetCarTypePoints(carID);
		}

		/// <summary>
		/// 播放升级的箭头
		/// </summary>
		public void showArrowMove(TechnologyPointType technologyPointType)
		{
			UITweener arrowMove = arrowMoves[(int)technologyPointType - 1];
			NGUITools.SetActive(arrowMove.gameObject, true);
			arrowMove.ResetToBeginning();
			arrowMove.PlayForward();
		}
	}
}
