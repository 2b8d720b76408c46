// Stand-in for the mobile ads plug-in's GoogleMobileAds.Api.AdRequest, its Builder and Gender
// (an ad service, not available here): the builder holds what it is given; a request holds nothing.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Male
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "Simulator";

		AdRequest()
		{
		}

		public class Builder
		{
			internal readonly List<string> testDevices = new List<string>();
			internal readonly List<string> keywords = new List<string>();
			internal Gender? gender;
			internal DateTime? birthday;
			internal bool? childDirected;
			internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();

			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}

			public Builder AddKeyword(string keyword)
			{
				keywords.Add(keyword);
				return this;
			}

			public Builder SetGender(Gender gender)
			{
				this.gender = gender;
				return this;
			}

			public Builder SetBirthday(DateTime birthday)
			{
				this.birthday = birthday;
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				childDirected = tagForChildDirectedTreatment;
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				extras[key] = value;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
