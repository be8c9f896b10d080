/*
 * Derives user-related data. It builds a unique workspace name from name parts and external
 * logins, and draws an initials avatar whose background color comes from the user key. It also
 * adjusts license state from the user's developer products and the client version. Workspace names
 * are checked against non-deleted workspaces, and a numeric suffix is appended until a name is
 * free.
 */
using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server
{
	public static class StiUserHelper
	{
		#region Methods
		public static string GetWorkspaceName(StiUser user)
		{
			// user must not be null.
			return GetWorkspaceName(user.FirstName, user.LastName, user.UserName, user.GoogleId, user.GitHubId);
		}

		/// <summary>
		/// Return workspaceName by firstName/lastName/userName and external accounts (Google/GitHub)
		/// </summary>
		/// <returns>Return unique workspace name</returns>
		public static string GetWorkspaceName(string firstName, string lastName, string userName, string googleId, string gitHubId)
		{
			string workspaceName = null;

			// If user was log in by google/github then need to create workspace name with email
			if (!string.IsNullOrWhiteSpace(googleId) || !string.IsNullOrWhiteSpace(gitHubId))
			{
				// The result always contains " <" and ">", so it is never blank and this branch
				// always returns. For example, Ann, Lee and user name ann give "Ann Lee <ann>".
				workspaceName = ((firstName ?? string.Empty) + " " + (lastName ?? string.Empty) + " <" + userName + ">").Trim();
				if (!string.IsNullOrWhiteSpace(workspaceName))
				{
					return GetNotUsedWorkspaceName(workspaceName);
				}
			}

			// If it is not possible to create a Workspace Name, try using Email as before
			if (!string.IsNullOrWhiteSpace(firstName) || !string.IsNullOrWhiteSpace(lastName))
			{
				// As above, the parentheses keep the result non-blank, so this branch always
				// returns when any name part is present.
				workspaceName = ((firstName ?? string.Empty) + " " + (lastName ?? string.Empty) + " (" + userName + ")").Trim();
				if (!string.IsNullOrWhiteSpace(workspaceName))
				{
					return GetNotUsedWorkspaceName(workspaceName);
				}
			}

			//If all empty or not create user then try use only name of user
			if (string.IsNullOrWhiteSpace(workspaceName) && !string.IsNullOrWhiteSpace(userName))
			{
				return GetNotUsedWorkspaceName(userName.Trim());
			}

			// The upper bound of Next is exclusive, so the suffix falls in 100001–199999. This
			// name does not go through GetNotUsedWorkspaceName.
			var rand = new Random(Environment.TickCount);
			return string.Format("Workspace-{0}", rand.Next(100001, 200000));
		}

		/// <summary>
		/// Initials are the first letters of the first and last names. With neither, the first
		/// letter of the user name is used, so UserName must then be non-empty.
		/// </summary>
		public static Bitmap GeneratePicture(StiUser user, int width, int height)
		{
			var initialsStringBuilder = new System.Text.StringBuilder();
			if (!string.IsNullOrEmpty(user.FirstName))
				initialsStringBuilder = initialsStringBuilder.Append(user.FirstName.Substring(0, 1));

			if (!string.IsNullOrEmpty(user.LastName))
				initialsStringBuilder = initialsStringBuilder.Append(user.LastName.Substring(0, 1));

			if (initialsStringBuilder.Length == 0)
				initialsStringBuilder = initialsStringBuilder.Append(user.UserName.Substring(0, 1));

			return GeneratePicture(initialsStringBuilder.ToString(), width, height, user.Key);
		}

		private static Bitmap GeneratePicture(string text, int width, int height, string key)
		{
			string fontToUse = "Arial";
			var bmp = new Bitmap(width, height);
			using (Graphics graphics = Graphics.FromImage(bmp))
			{
				var renderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				graphics.TextRenderingHint = renderingHint;

				float fontSize = 4;
				SizeF? textSize = null;

				// The font grows in 0.5 steps starting at 4.5 until the measured text reaches
				// width/1.3 or height/1.5. For a 100×100 image it stops once the text is at least
				// about 76.9 wide or 66.7 tall.
				while (!textSize.HasValue || (width / 1.3 > textSize.Value.Width && height / 1.5 > textSize.Value.Height))
				{
					fontSize += 0.5f;
					using (var font = new Font(fontToUse, fontSize))
						textSize = graphics.MeasureString(text, font, 999999, StringFormat.GenericTypographic);
				}
				
				int red = 0;
				int green = 0;
				int blue = 0;
				// Sums the key's character codes in triples as red, green and blue while i is
				// below key.Length / 3. For a 12-character key the bound is 4, so i takes the
				// values 0 and 3.
				for (int i = 0; i < key.Length / 3; i += 3)
				{
					red += key[i];
					green += key[i + 1];
					blue += key[i + 2];
				}

				// Keeps each channel within 100–199; for example, a sum of 345 gives 145.
				red = red % 100 + 100;
				green = green % 100 + 100;
				blue = blue % 100 + 100;

				using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, red, green, blue)))
				using (Font font = new Font(fontToUse, fontSize))
				{
					graphics.FillRectangle(brush, 0, 0, width, height);

					// Vertical centering uses the typographic size measured in the sizing loop.
					var y = height / 2 - textSize.Value.Height / 2;
					if (text.Length == 1)
					{
						var x = width / 2 - graphics.MeasureString(text, font).Width / 2;
						graphics.DrawString(text, font, Brushes.White, x, y);
					}
					else
					{
					    // The two letters are drawn separately and shifted toward each other by
					    // fontSize/7 each, which narrows the gap between them. Only the first two
					    // characters are drawn.
					    var text1 = text[0].ToString();
					    var text2 = text[1].ToString();

					    var size1 = graphics.MeasureString(text1, font).Width;
					    var size2 = graphics.MeasureString(text2, font).Width;
					    
						var x = width / 2 - (size1 + size2) / 2;

						graphics.DrawString(text1, font, Brushes.White, x + fontSize / 7, y);
						graphics.DrawString(text[1].ToString(), font, Brushes.White, x + size1 - fontSize / 7, y);
					}
				}
			}

			return bmp;
		}

		/// <summary>
		/// Suffixes start at 2. If "Ann Lee (ann)" is taken, the method tries "Ann Lee (ann)-2",
		/// then "-3", and so on.
		/// </summary>
		private static string GetNotUsedWorkspaceName(string workspaceName)
		{
			var resultWorkspaceName = workspaceName;

			int count = 1;
			while (StiWorkspaces.Table.ExistsByName(resultWorkspaceName, StiDeletedStatus.NotDeleted))
			{
				count++;
				resultWorkspaceName = string.Format("{0}-{1}", workspaceName, count);
			}

			return resultWorkspaceName;
		}

		/// <summary>
		/// Changes the given user in place and returns it. Products are fetched for the user's
		/// workspace when none are passed. Having any product clears the expiry and marks the user
		/// activated, but IsExpiredDays can still set Expired afterward. An expired user is
		/// disabled unless the client version is eligible.
		/// </summary>
		internal static StiUser ProcessUser(StiUser user, string version = null, global::System.Collections.Generic.List<StiDeveloperProduct> products = null)
		{
			if (user == null)
				return null;

			if (products == null)
				products = StiDeveloperProducts.Table.FetchAll(user.WorkspaceKey);

			if (products != null && products.Count > 0)
			{
				user.Expired = false;
				user.Days = 0;
				user.Activated = true;
			}

			if (user.IsExpiredDays)
			{
				user.Expired = true;
			}

			if (user.Expired && !IsEligibleWorkingWithExpiration(version))
			{
				user.Enabled = false;
			}

		    return user;
		}

		internal static bool IsEligibleWorkingWithExpiration(string strVersion)
		{
			// A blank or unparseable version is not eligible; a version of 2020.2.3 or later is
			// eligible.
			if (string.IsNullOrWhiteSpace(strVersion))
				return false;

			var version = StiVersionHelper.ParseVersion(strVersion);
			if (version == null)
				return false;
			
			return version >= Version.Parse("2020.2.3");
		}

		internal static bool IsEligibleWorkingWithoutActivation(string strVersion)
		{
			// Uses the same version threshold as IsEligibleWorkingWithExpiration.
			if (string.IsNullOrWhiteSpace(strVersion))
				return false;

			var version = StiVersionHelper.ParseVersion(strVersion);
			if (version == null)
				return false;

			return version >= Version.Parse("2020.2.3");
		}
        #endregion
    }
}
