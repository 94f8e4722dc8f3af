using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Company logo, project logo, then the title.
/// </summary>
public class BootTest : GameTest
{
	[Fact]
	public void bootShowsBothLogosThenLoadsTitle()
	{
		transitionMenu<Menu_DalrimexLogo>("UIs/Menu_DalrimexLogo", 0.5f);
		transitionMenu<Menu_ProjectLogo>("UIs/Menu_ProjectLogo", 0.5f);
		List<string> lMenus = new List<string>();
		EngineHost.OnLoadLevel = (iLevel) => {
			if (iLevel == "PROJECT_LOGO") {
				new GameObject("Scene_ProjectLogo").AddComponent<Scene_ProjectLogo>();
			}
		};
		new GameObject("Scene_DalrimexLogo").AddComponent<Scene_DalrimexLogo>();
		EngineHost.Frame();
		Menu_DalrimexLogo lCompany = Object.FindObjectOfType<Menu_DalrimexLogo>();
		Assert.NotNull(lCompany);

		// Bring-in (0.5 s) and two seconds of boot do not end the logo yet.
		EngineHost.Run(2.2f);
		Assert.True(lCompany.gameObject.activeSelf);
		Assert.Empty(EngineHost.LoadedLevels);

		// Dismiss plays the transition back, then the project logo is loaded.
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevels.Count == 1, 3));
		Assert.False(lCompany);
		Assert.NotNull(Object.FindObjectOfType<Menu_ProjectLogo>());
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevels.Count == 2, 5));
		Assert.Equal(new[] { "PROJECT_LOGO", "TITLE" }, EngineHost.LoadedLevels);
		EngineHost.Run(1);
		Assert.Equal(2, EngineHost.LoadedLevels.Count);
	}
}
