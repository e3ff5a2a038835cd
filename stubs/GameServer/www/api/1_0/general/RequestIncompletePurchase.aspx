{"errorCode":0,"scode":""}
