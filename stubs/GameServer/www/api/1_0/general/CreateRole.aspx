{"errorCode":0}
